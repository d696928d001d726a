namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB
{
    /// <summary>
    /// Whether the USB port is enabled.
    /// </summary>
    public interface IControllerUsbSettings
    {
        bool IsEnabled { get; set; }
    }
}
