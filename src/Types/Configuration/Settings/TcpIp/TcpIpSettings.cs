namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp
{
    /// <summary>
    /// TCP/IP settings of the controller. A new instance asks for static addressing with no
    /// addresses and the inactivity timeout off.
    /// </summary>
    public class TcpIpSettings : ITcpIpSettings
    {
        public bool EnableDHCP { get; set; }

        public bool DetectDuplicateIp { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public string GatewayAddress { get; set; }

        public bool IsInactivityTimeoutEnabled { get; set; }

        public ushort InactivityTimeout { get; set; }
    }
}
