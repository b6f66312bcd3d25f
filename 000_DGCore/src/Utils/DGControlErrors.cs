using System;

namespace DG.Controls
{
    /// <summary>Errors that the suite's controls catch are raised here for the application to show.</summary>
    public static class DGControlErrors
    {
#pragma warning disable 67
        public delegate void ExceptionEventHandler(object sender, Exception ex);

        public static event ExceptionEventHandler Errors;
#pragma warning restore 67
    }
}
