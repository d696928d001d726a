namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    /// <summary>
    /// Whether the Modbus TCP server is enabled.
    /// </summary>
    public interface IModbusTcpServerSetting
    {
        bool EnableModbusTcpServerPort { get; set; }
    }
}
