namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory
{
    /// <summary>
    /// Temporary variable size and run mode change reserve of the controller memory.
    /// </summary>
    public interface IMicro800MemorySettings
    {
        ushort TempVariableSize { get; set; }
        RmcReserveSpaceSize RMCReserveSpace { get; set; }
    }
}
