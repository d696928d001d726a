/*
 * Holds whether the real-time clock may be changed while in run mode, off by default, and renders
 * that choice as one line of text.
 */
using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RTC
{
    public class AllowRtcChangedInRunModeSetting : IAllowRtcChangedInRunModeSetting
    {
        public AllowRtcChangedInRunModeSetting()
        {
            AllowRtcChangedInRunMode = false;
        }

        public bool AllowRtcChangedInRunMode { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // AppendLine ends the text with the environment newline; the bool prints as True or
            // False.
            sb.AppendLine("Allow Changed RTC In Run Mode: " + AllowRtcChangedInRunMode);

            return sb.ToString();
        }
    }
}
