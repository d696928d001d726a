namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp
{
    /// <summary>
    /// TCP/IP settings of the controller; the addresses are dotted text.
    /// </summary>
    public interface ITcpIpSettings
    {
        bool EnableDHCP { get; set; }
        bool DetectDuplicateIp { get; set; }
        string IpAddress { get; set; }
        string SubnetMask { get; set; }
        string GatewayAddress { get; set; }
        bool IsInactivityTimeoutEnabled { get; set; }
        ushort InactivityTimeout { get; set; }
    }
}
