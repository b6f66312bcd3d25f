using System;

namespace DG.Controls
{
    /// <summary>Errors that the suite's controls catch are raised here for the application to show.</summary>
    public static class DGControlErrors
    {
        public delegate void ExceptionEventHandler(object sender, Exception ex);

        public static event ExceptionEventHandler Errors;

        public static void Raise(object sender, Exception ex)
        {
            if (Errors != null)
                Errors(sender, ex);
            else
                throw ex;
        }
    }
}
