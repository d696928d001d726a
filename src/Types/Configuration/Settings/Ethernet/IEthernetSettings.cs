/*
 * Holds the Ethernet port switch, the auto-negotiation flag, and the speed and duplex values
 * defined beside it.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    /// <summary>
    /// Settings of the Ethernet link.
    /// </summary>
    public interface IEthernetSettings
    {
        bool EnablePort { get; set; }
        bool AutoNegotiateSpeedAndMode { get; set; }
        InterfaceSpeed Speed { get; set; }
        DuplexMode DuplexMode { get; set; }
    }
}
