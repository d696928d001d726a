using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD
{
    /// <summary>
    /// Settings of the embedded LCD; the contrast is given in percent.
    /// </summary>
    public interface ILcdSettings
    {
        bool EnableConfiguration { get; set; }
        bool EnablePushButton { get; set; }
        ushort LcdContrast { get; set; }
        ushort BacklightTime { get; set; }
        BacklightMode BacklightMode { get; set; }
        LoadMemoryOperation Operation { get; set; }
    }
}
