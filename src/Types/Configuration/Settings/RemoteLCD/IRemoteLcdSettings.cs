using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD
{
    /// <summary>
    /// Settings of the remote LCD: the LCD settings and the boot message.
    /// </summary>
    public interface IRemoteLcdSettings : ILcdSettings
    {
        string BootUpMessage { get; set; }
        BootUpMessageFontSize FontSize { get; set; }
        ushort BootMessageDisplayTime { get; set; }
    }
}
