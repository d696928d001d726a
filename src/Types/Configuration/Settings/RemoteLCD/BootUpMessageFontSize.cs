namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD
{
    /// <summary>
    /// Font size of the remote LCD boot message; the number is stored as it is.
    /// </summary>
    public enum BootUpMessageFontSize
    {
        SmallFontSize = 1,
        MediumFontSize = 2,
        LargeFontSize = 3
    }
}
