/*
 * Holds the ENIP/TCP server port switch, which starts enabled, and turns it into one line of text.
 */
using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings
{
    public class EnipTcpServerSetting : IEnipTcpServerSetting
    {
        public EnipTcpServerSetting()
        {
            EnableEnipTcpServerPort = true;
        }

        public bool EnableEnipTcpServerPort { get; set; }
        
        public override string ToString()
        {
            var sb = new StringBuilder();

            // AppendLine ends the text with the environment newline, and the bool prints as True
            // or False.
            sb.AppendLine("Enable ENIP/TCP Server: " + EnableEnipTcpServerPort);

            return sb.ToString();
        }
    }
}
