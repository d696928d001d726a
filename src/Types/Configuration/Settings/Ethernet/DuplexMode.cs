namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    /// <summary>
    /// Forced duplex mode of the Ethernet link.
    /// </summary>
    public enum DuplexMode
    {
        HalfDuplex,
        FullDuplex
    }
}
