namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault
{
    /// <summary>
    /// Whether the controller restarts after a hard fault.
    /// </summary>
    public interface IHardFaultSettings
    {
        bool RestartController { get; set; }
    }
}
