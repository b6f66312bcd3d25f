namespace DG.Controls.Filter
{
    /// <summary>Which search controls a filtered list shows above its rows.</summary>
    public enum enmSearchControlsMode
    {
        /// <summary>None: the list shows the rows its owner asks for.</summary>
        Off
    }
}
