namespace DG.EA.UI
{
    /// <summary>A start-up value for a control of a form being opened (see clsFormInitParams).</summary>
    public class clsFormInitParam
    {
        public string ControlName;
        public int ControlType;
        public int ParamType;
        public object Value;
        public string SourceControlName;
        public int FormID;
    }

    /// <summary>The form that opens another one with start-up values (clsFormInitParams.SourceFormEx).</summary>
    public class clsFormEXInterface
    {
    }
}
