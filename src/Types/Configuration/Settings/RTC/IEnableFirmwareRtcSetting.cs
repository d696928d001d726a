namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC
{
    /// <summary>
    /// Whether the firmware real-time clock is enabled.
    /// </summary>
    public interface IEnableFirmwareRtcSetting
    {
        bool EnableFirmwareRtc { get; set; }
    }
}
