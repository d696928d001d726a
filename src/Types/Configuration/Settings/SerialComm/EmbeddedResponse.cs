namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Embedded responses of the DF1 driver.
    /// </summary>
    public enum EmbeddedResponse
    {
        Disable,
        Enable
    }
}
