namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup
{
    /// <summary>
    /// What the controller does at power up.
    /// </summary>
    public interface IStartupSettings
    {
        bool RemoteRun { get; set; }
        bool ClearFault { get; set; }
    }
}
