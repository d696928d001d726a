namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet
{
    /// <summary>
    /// Forced speed of the Ethernet link, in Mbps.
    /// </summary>
    public enum InterfaceSpeed
    {
        B10,
        B100
    }
}
