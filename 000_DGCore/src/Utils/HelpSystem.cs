using System;
using System.Windows.Forms;

namespace DG.Utils.UI
{
    /// <summary>F1 help for the suite's windows: each window names its help topic.</summary>
    public static class HelpSystem
    {
        public enum ContextIDs
        {
            cidECM_frmActivityDataEntry,
            ctxCommissionPayments,
            DGCHelpEligibility,
            DrawEntries,
            ecm_DrawsCorrection,
            ECM_CONFIG_COMM_PERIOD,
            edit_ecm_config,
            frmCommRateGRP,
            frmECM,
            frmSchemaLoad,
            iSalesRepPayables,
            MissingMappings,
            WinHelp_PointsManagement
        }

        /// <summary>Opens the context's help topic when the key is F1.</summary>
        public static void CaptureAppKeys(object sender, KeyEventArgs e, ContextIDs contextID)
        {
            if (e.KeyCode == Keys.F1)
            {
                HelpViewer.Show(sender as IWin32Window, contextID.ToString());
                e.Handled = true;
            }
        }
    }
}
