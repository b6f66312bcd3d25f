/*
 * Gives the message-box handlers that an application can attach to ErrMod's Error, MessageRelay
 * and QuestionRelay events, each box captioned with the product name.
 */
using System;
using System.Windows.Forms;

namespace DG.Utils.UI
{
    /// <summary>Shows what ErrMod relays: errors, messages and yes/no questions.</summary>
    public static class ErrForm
    {
        public static void ErrMod_Error(Exception ex)
        {
            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ErrMod_MessageRelay(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static bool ErrMod_QuestionRelay(string question)
        {
            // Only the Yes button returns true.
            return MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
