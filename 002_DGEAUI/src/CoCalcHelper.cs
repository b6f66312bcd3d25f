using System;

// ReSharper disable once CheckNamespace
namespace DG.EA.UI
{
    /// <summary>
    /// <para>This class provides logic to manage the opening/closing of DGCalc controls.</para>
    /// </summary>
    public class CoCalcHelper : IDisposable
    {
        private const string ME_NAME = "CoCalcHelper";

        private DG.Controls.DGCalc _m_calcControl;
        /// <summary>
        /// The setter moves the KeyUp handler from the old control to the new one, so reassigning
        /// never leaves two subscriptions or a stale one.
        /// </summary>
        private DG.Controls.DGCalc _calcControl
        {
            get
            {
                return _m_calcControl;
            }
            set
            {
                if( _m_calcControl != value )
                {
                    if( _m_calcControl != null )
                    {
                        // The backing field still holds the old control here, so the handler is
                        // removed from the old control.
                        _calcControl.KeyUp -= _calcControl_KeyUp;
                    }
                    _m_calcControl = value;
                    if( _m_calcControl != null )
                    {
                        _calcControl.KeyUp += _calcControl_KeyUp;
                    }
                }
            }
        }

        private DG.Utils.UI.DGFormBase _MyForm;
        private bool _bIsNavKeyForm;

        /// <summary>
        /// This method initializes required resources for <see cref="CoCalcHelper"/>, and must be called before use.
        /// </summary>
        /// <param name="MyForm">An eAutomate base form object</param>
        /// <param name="calcControl">A calc control to launch</param>
        public void Init( DG.Utils.UI.DGFormBase MyForm, DG.Controls.DGCalc calcControl )
        {
            _MyForm = MyForm;
            // Checked once at Init; a form that does not implement INavKeyEvents gets no
            // forwarding.
            _bIsNavKeyForm = (_MyForm is INavKeyEvents);
            _calcControl = calcControl;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose( bool bDisposing )
        {
            if( bDisposing )
            {
                // Goes through the setter so the KeyUp handler is unhooked and the control no
                // longer keeps this helper alive.
                _calcControl = null;
                _MyForm = null;
            }
        }

        #endregion IDisposable Members

        /// <summary>
        /// Does nothing before Init or when the form has no navigation key handling.
        /// </summary>
        private void _calcControl_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            if( _bIsNavKeyForm )
            {
                ((INavKeyEvents)_MyForm).NavKeyUp( sender, e );
            }
        }
    }
}
