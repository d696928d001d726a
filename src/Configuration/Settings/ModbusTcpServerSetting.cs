/*
 * Holds the Modbus TCP server port switch, which starts disabled, unlike the ENIP/TCP switch, and
 * renders it as one text line.
 */
using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings
{
    public class ModbusTcpServerSetting : IModbusTcpServerSetting
    {
        public ModbusTcpServerSetting()
        {
            EnableModbusTcpServerPort = false;
        }

        public bool EnableModbusTcpServerPort { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // The line ends with the environment newline and shows True or False.
            sb.AppendLine("Enable Modbus TCP Server: " + EnableModbusTcpServerPort);

            return sb.ToString();
        }
    }
}
