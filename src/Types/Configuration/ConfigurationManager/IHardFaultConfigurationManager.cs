using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    /// <summary>
    /// Reads and writes the restart after a hard fault.
    /// </summary>
    public interface IHardFaultConfigurationManager
    {
        IHardFaultSettings GetHardFaultAutoRestartSetting();
        void SetupHardFaultAutoRestartSetting(IHardFaultSettings settings);
    }
}
