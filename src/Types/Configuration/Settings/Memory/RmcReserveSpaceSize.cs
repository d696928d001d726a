namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory
{
    /// <summary>
    /// Memory reserved for run mode change, in bytes.
    /// </summary>
    public enum RmcReserveSpaceSize
    {
        NoReserveSpace = 0,
        RmcReserveSpaceDefault = 10 * 1024,
        Rmc34k = 34 * 1024
    }
}
