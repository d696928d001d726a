/*
 * Pairs a getter with a setup method for each of two real-time clock options. Each setup method
 * takes the interface type that its getter returns.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    /// <summary>
    /// Reads and writes the real-time clock options.
    /// </summary>
    public interface IRtcConfigurationManager
    {
        IAllowRtcChangedInRunModeSetting GetAllowRtcChangedInRunModeSetting();
        void SetupAllowRtcChangedInRunModeSetting(IAllowRtcChangedInRunModeSetting settings);
        IEnableFirmwareRtcSetting GetEnableFirmwareRtcSetting();
        void SetupEnableFirmwareRtcSetting(IEnableFirmwareRtcSetting settings);
    }
}
