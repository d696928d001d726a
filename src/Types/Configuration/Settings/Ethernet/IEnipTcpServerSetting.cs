namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    /// <summary>
    /// Whether the ENIP/TCP server is enabled.
    /// </summary>
    public interface IEnipTcpServerSetting
    {
        bool EnableEnipTcpServerPort { get; set; }
    }
}
