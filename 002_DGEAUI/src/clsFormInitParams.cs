/*
 * Keeps an ordered list of form initialisation parameters along with the source form interface
 * that started the action. Callers set the source through Init or AppendParams and then add
 * entries. The string-keyed Add updates an existing entry with the same control name in place
 * rather than adding a duplicate. RequireFlag reads the value of the first entry whose parameter
 * type is 3, and Clear resets both the list and the source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DG.EA.UI
{
    [ProgId("clsFormInitParams_NET.clsFormInitParams")]
    public class clsFormInitParams
    {
        private const string ME_NAME = "clsFormInitParams";
        private clsFormEXInterface _oSourceFormExInterface = null;

        private List<clsFormInitParam> _m_col = null;
        /// <summary>
        /// Creates the list on first read, so Count, Add and the indexer work before Init and even
        /// after the setter has stored null.
        /// </summary>
        private List<clsFormInitParam> _col
        {
            get
            {
                if( _m_col == null )
                {
                    _m_col = new List<clsFormInitParam>();
                }
                return _m_col;
            }
            set
            {
                _m_col = value;
            }
        }

        /// <summary>
        /// Replaces this instance's source form with the other's, then appends the other's entries
        /// by reference, so both collections share the same entry objects and duplicate control
        /// names are not checked.
        /// </summary>
        public void AppendParams( clsFormInitParams otherParams )
        {
            _oSourceFormExInterface = otherParams._oSourceFormExInterface;
            for( int i = 0; i < otherParams._col.Count; i++ )
            {
               _col.Add( otherParams._col[i] );
            }
        }

        public void Init( clsFormEXInterface oSourceFormEx )
        {
            _oSourceFormExInterface = oSourceFormEx;
        }

        /// <summary>
        /// this is the log form the initiating action
        /// </summary>
        public clsFormEXInterface SourceFormEx => _oSourceFormExInterface;

        public void Clear()
        {
            _col.Clear();
            _oSourceFormExInterface = null;
        }

        public int Count
        {
            get
            {
                return _col.Count;
            }
        }

        /// <summary>
        /// Returns 0 when no entry has ParamType 3; otherwise only the first such entry's value is
        /// converted and the loop stops.
        /// </summary>
        public int RequireFlag
        {
            get
            {
                int iRet = 0;
                for( int i = 0; i < Count; i++ )
                {
                    if( this[i].ParamType == 3 )
                    {
                        iRet = Convert.ToInt32( this[i].Value );
                        break;
                    }
                }
                return iRet;
            }
        }

        /// <summary>
        /// this is for core of eAutomate only
        /// </summary>
        /// <param name="strControlName"></param>
        /// <param name="iControlType"></param>
        /// <param name="iType"></param>
        /// <param name="vValue"></param>
        /// <param name="strSourceControlName"></param>
        /// <param name="lFormID"></param>
        public void Add( string strControlName, int iControlType, int iType, object vValue, string strSourceControlName, int lFormID )
        {
            bool bNew = false;

            // Matching is by exact, case-sensitive ControlName, and only the first match is
            // updated.
            clsFormInitParam obj = _col.Find( p1 => p1.ControlName == strControlName );

            //參數由addin回來，並沒有在FormInit中被呼叫到，利用此function將參數記錄於 initparams中
            if( obj == null )
            {
                obj = new clsFormInitParam();
                bNew = true;
            }

            obj.ControlName = strControlName;
            obj.ControlType = iControlType;
            obj.ParamType = iType;
            obj.Value = vValue;
            obj.SourceControlName = strSourceControlName;
            obj.FormID = lFormID;

            // An existing entry was already changed in place, so only a newly created one is
            // appended.
            if( bNew )
            {
                _col.Add( obj );
            }
            obj = null;
        }

        /// <summary>
        /// Appends without the name lookup, so this overload can leave two entries for one control.
        /// </summary>
        public void Add( clsFormInitParam obj )
        {
            _col.Add( obj );
        }

        /// <summary>
        /// Goes through the keyed Add, so it overwrites any existing entry for that control.
        /// </summary>
        public void Add_DefaultValue_LookupType( string DestControlName, int lValue ) => Add( DestControlName, 1, 1, lValue, "", -1 );

        public clsFormInitParam this[int i]
        {
            get
            {
                return _col[i];
            }
        }
        ~clsFormInitParams()
        {
            try
            {
                _oSourceFormExInterface = null;
            }
            catch( Exception ex )
            {
                DG.Utils.ErrMod.DisplayError( ex );
            }
        }
    }
}
