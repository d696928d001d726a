/*
 * Holds the firmware RTC enable switch, off by default, and renders its value as one text line.
 */
using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RTC
{
    public class EnableFirmwareRtcSetting : IEnableFirmwareRtcSetting
    {
        public EnableFirmwareRtcSetting()
        {
            EnableFirmwareRtc = false;
        }

        public bool EnableFirmwareRtc { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // The line ends with the environment newline, with the bool shown as True or False.
            sb.AppendLine("Enable Firmware RTC: " + EnableFirmwareRtc);

            return sb.ToString();
        }
    }
}
