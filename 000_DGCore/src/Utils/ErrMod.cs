/*
 * Static events let the UI layer subscribe handlers for errors, messages and yes/no questions, so
 * business code can report without referencing forms. DisplayError raises Error and falls back to
 * a plain message box when nobody has subscribed.
 */
using System;
using System.Windows.Forms;

namespace DG.Utils
{
    /// <summary>
    /// Routes errors, messages and questions from the business layer to whatever UI subscribed.
    /// </summary>
    public static class ErrMod
    {
        public delegate void DGErrorEventHandler(Exception ex);
        public delegate void BLMessageRelayEvent(string message);
        public delegate bool BLQuestionRelayEvent(string question);

        public static event DGErrorEventHandler Error;
#pragma warning disable 67
        public static event BLMessageRelayEvent MessageRelay;
        public static event BLQuestionRelayEvent QuestionRelay;
#pragma warning restore 67

        private static string _clientInfo;
        private static DateTime _started;

        public static void Init(string clientInfo, DateTime started)
        {
            _clientInfo = clientInfo;
            _started = started;
        }

        /// <summary>The machine, user and application, for error reports.</summary>
        public static string GetClientInfo(bool detailed)
        {
            string info = System.Environment.MachineName + "\\" + System.Environment.UserName + " " + DG.Environment.Common.ExecutingAppName;
            if (detailed)
                info += " " + DG.Environment.Common.ExecutingAppVersionString(3) + " " + System.Environment.OSVersion;
            return info;
        }

        public static void DisplayError(Exception ex)
        {
            // A subscriber replaces the fallback box entirely, so each error is shown only once.
            if (Error != null)
                Error(ex);
            else
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
