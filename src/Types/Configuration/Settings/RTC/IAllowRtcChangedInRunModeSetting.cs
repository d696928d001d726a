namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC
{
    /// <summary>
    /// Whether the real-time clock may be changed in run mode.
    /// </summary>
    public interface IAllowRtcChangedInRunModeSetting
    {
        bool AllowRtcChangedInRunMode { get; set; }
    }
}
