using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.USB
{
    /// <summary>
    /// Represents the USB Port Settings of the Micro800 Controller
    /// </summary>
    public class ControllerUsbSettings : IControllerUsbSettings
    {
        /// <summary>
        /// Enables or disables the USB Port
        /// </summary>
        public bool IsEnabled
        {
            get;set;
        }
        

        /// <summary>
        /// Returns the USB settings as a string.
        /// </summary>
        /// <returns>String representation of the USB Settings.</returns>
        public override string ToString()
        {
            // A single line with a trailing newline, reading "USB Enabled: True" or "False". No
            // constructor sets IsEnabled, so a new instance reports False.
            var ObjOutString = new StringBuilder();
            ObjOutString.AppendLine("USB Enabled: " + this.IsEnabled.ToString());
            return ObjOutString.ToString();
        }
    }
}
