using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DG.DB;
using DG.DB.Utils;
using DG.Utils;


namespace DG.EA.UI
{
	/// <summary>
	/// Stores the definition of a form lookup filter
	/// </summary>
	[ProgId("CoLookupFilter_NET.CoLookupFilter")]
	public class CoLookupFilter
	{
		/// <summary>
		/// Definition of the "Me" scope name for debugging purposes
		/// </summary>
		private const string ME_NAME = "CoLookupFilter";

		/// <summary>
		/// The unique identifier to the lookup filter type in the database
		/// </summary>
		private int _lTypeFilterID = 0;

		/// <summary>
		/// The unique identifier to the lookup filter type form in the database
		/// </summary>
		private int _lTypeFormFilterID = 0;

		/// <summary>
		/// Unique (Within the specific lookup definition) name of the filter
		/// </summary>
		public string FilterName = string.Empty;

		/// <summary>
		/// Display name to show the user on the filter menu
		/// </summary>
		public string DisplayName = string.Empty;

		/// <summary>
		/// The actual filter SQL where clause
		/// </summary>
		public string FilterString = string.Empty;

	    /// <summary>
	    /// The actual filter SQL where clause to execute
	    /// </summary>
	    public string FilterStringToExec = string.Empty;

		/// <summary>
		/// Indicates if a filter has parameters or replace values
		/// </summary>
		public bool Complex = false;

		/// <summary>
		/// Indicates whether or not a code exists that is dependent on the
		/// currently selected lookup value
		/// </summary>
		public bool CodeDependent = false;

	    /// <summary>
	    /// The display value for a code dependent value
	    /// </summary>
	    public string CodeDependentDisplayValue = string.Empty;

        /// <summary>
        /// Whether this filter is static (is not changed whilst in use)
        /// </summary>
        public bool StaticFilter = false;

		/// <summary>
		/// Keeps track of the replacement match and replacement 
		/// values for a complex filter
		/// </summary>
		private CoSQLReplaceValues _objSQLReplaceValues = null;

		/// <summary>
		/// Given a results set with the correct information, the
		/// CoLookupFilter object is loaded with data
		/// </summary>
		/// <param name="objRS">The results record set with the lookup filter row data</param>
		internal void Load( Results objRS )
		{
			// Reads only the current row; the caller advances the cursor.
			if( objRS.HasMoreRecords() == true )
			{
				_lTypeFilterID = objRS.FieldValueInt( "TypeFilterID" );
				_lTypeFormFilterID = objRS.FieldValueInt( "TypeFormFilterID" );
				FilterName = objRS.FieldValueString( "FilterName" );
				DisplayName = objRS.FieldValueString( "DisplayName" );
				FilterString = objRS.FieldValueString( "FilterString" );
				Complex = objRS.FieldValueBool( "Complex" );
				CodeDependent = objRS.FieldValueBool( "CodeDependent" );
                StaticFilter = objRS.NZFieldValueBool( "StaticFilter" );
			}
		}

		/// <summary>
		/// Retrieves the filter replacement values/codes
		/// </summary>
		public CoSQLReplaceValues DependentReplaceValues
		{
			get
			{
				Results objRs = null;

				// In this case we're going to retrieve the values from the DB and then
				// store them for future reference
				if( this._objSQLReplaceValues == null )
				{
					this._objSQLReplaceValues = new CoSQLReplaceValues();

					// Filters without a form-level id get an empty set and no database call.
					if( this._lTypeFormFilterID > 0 )
					{
						// Build the query
						if( Connection.GetResults( "EXEC CtlGetLookUpCtrlTypeFormFilterDpds " + this._lTypeFormFilterID.ToString(), out objRs ) )
						{
							while( objRs.HasMoreRecords() == true )
							{
								// Add the replace match
								_objSQLReplaceValues.Add( objRs.FieldValueString( "ReplaceMatch" ), string.Empty, string.Empty, objRs.FieldValueString( "DependentLookup" ), objRs.FieldValueInt( "DependentFormID" ), objRs.FieldValueString( "DependentLookupFieldName" ), objRs.FieldValueBool( "Required" ) );
								objRs.MoveNext();
							}
						}
						// Closed whether or not the query succeeded.
						Connection.CloseResults( objRs );
					}
				}
				return _objSQLReplaceValues;
			}
		}

		/// <summary>
		/// Destructor used to simplify Terminate process and clean up any 
		/// outstanding memory leaks.
		/// </summary>
		~CoLookupFilter()
		{
			try
			{
				_objSQLReplaceValues = null;
			}
			catch( System.Exception ex1 )
			{
				ErrMod.DisplayError(ex1);
			}
		}
	}

	/// <summary>
	/// Collection of CoLookupFilter objects
	/// </summary>
	[ProgId("CoLookupFilters_NET.CoLookupFilters")]
	public class CoLookupFilters
	{
		/// <summary>
		/// Definition of the "Me" scope name for debugging purposes
		/// </summary>
		private const string ME_NAME = "CoLookupFilters";

		/// <summary>
		/// keeps track of the dynamic collection
		/// </summary>
		private List<CoLookupFilter> _col = null;

		/// <summary>
		/// Indicates that the items were actually read from the cache instead 
		/// of the database
		/// </summary>
		private bool _bLoadedFromCache = false;

		/// <summary>
		/// Loads a collection of LookUp filters for a given form
		/// </summary>
		/// <param name="lFormID">The form unique identifier</param>
		/// <param name="strLookupCtrlType">The calling lookup type</param>
		/// <param name="strLookupName">The lookup name from the calling lookup type</param>
		public void Load(int lFormID, string strLookupCtrlType, string strLookupName )
		{
			Results objRS = null;
			string strSQL = string.Empty;

			CoLookupFilter objFilter = null;

			string strKey = string.Empty;

			// Cache key, for example form 12, lookup "Cust", type "Customer" gives
			// "12-Cust-Customer".
			strKey = lFormID.ToString() + "-" + strLookupName + "-" + strLookupCtrlType;

            // A cache hit returns the shared list, so Add on this collection changes the cached
            // list for every later reader.
            _col = (List<CoLookupFilter>)DB.Utils.Core.Cache.LookupFilters.ReadValue( strKey );
            if( _col == null )
			{
				_bLoadedFromCache = false;

				this._col = new List<CoLookupFilter>();
				
				strSQL = "EXEC CtlGetLookUpCtrlTypeFormFilters " + Basic.SQLQuotedString( strLookupCtrlType ) + ", " + lFormID.ToString() + ", " + Basic.SQLQuotedString( strLookupName );
				if( Connection.GetResults( strSQL, out objRS ) == true )
				{
					while( objRS.HasMoreRecords() == true )
					{
						objFilter = new CoLookupFilter();
						objFilter.Load( objRS );
						// Advanced before adding because Load reads the current row without moving
						// it.
						objRS.MoveNext();

						this._col.Add( objFilter );
					}
				}
				Connection.CloseResults( objRS );

                // Cached even when the query failed or returned nothing, so an empty result is
                // kept for later loads too.
                DB.Utils.Core.Cache.LookupFilters.WriteValue( strKey, this._col, false );
			}
			else
			{
				_bLoadedFromCache = true;
			}
		}

		/// <summary>
		/// Indicates that the items were actually read from the cache instead 
		/// of the database
		/// </summary>
		public bool LoadedFromCache
		{
			get
			{
				return _bLoadedFromCache;
			}
		}

		/// <summary>
		/// Returns the size of the collection
		/// </summary>
		public int Count
		{
			get
			{
				// Throws before Load has been called, since the list is only created there.
				return this._col.Count;
			}
		}

		/// <summary>
		/// Accessor to retrieve the filter in the collection
		/// </summary>
		public CoLookupFilter this[ int i ]
		{
			get
			{
				return this._col[ i ];
			}
		}

		/// <summary>
		/// Accessor to retrieve the filter in the collection
		/// </summary>
		public CoLookupFilter this[ string sIndex ]
		{
			get
			{
				foreach( CoLookupFilter objFilter in this._col )
				{
					// Case-insensitive match that returns the first filter with that name, or null
					// when none matches.
					if( objFilter.FilterName.ToUpper() == sIndex.ToUpper() )
					{
						return objFilter;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Adds a new filter to the collection
		/// </summary>
		/// <param name="obj">CoLookupFilter object to add to the collection</param>
		public void Add( CoLookupFilter obj )
		{
			this._col.Add( obj );
		}

		~CoLookupFilters()
		{
		}
	}
}
