/*
 * Holds one Ethernet port's settings, defaulting to an enabled port with auto-negotiation on, B100
 * speed and full duplex, and renders them as labelled text.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;
using System.Text;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Ethernet
{
    public class EthernetSettings : IEthernetSettings
    {
        public EthernetSettings()
        {
            EnablePort = true;
            AutoNegotiateSpeedAndMode = true;
            Speed = InterfaceSpeed.B100;
            DuplexMode = DuplexMode.FullDuplex;
        }
        public bool EnablePort { get; set; }

        public bool AutoNegotiateSpeedAndMode { get; set; }

        public InterfaceSpeed Speed { get; set; }

        public DuplexMode DuplexMode { get; set; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Enable Port: " + EnablePort);
            stringBuilder.AppendLine("Auto Negotiate Speed And Mode: " + AutoNegotiateSpeedAndMode);
            stringBuilder.AppendLine("Speed: " + Speed);
            stringBuilder.AppendLine("Duplex Mode: " + DuplexMode);
            // Gives four lines, one per property, each ending in a newline; enum values print by
            // member name, for example "Speed: B100" for the default.
            return stringBuilder.ToString();
        }
    }
}
