namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard
{
    /// <summary>
    /// When the controller loads the program from the memory card.
    /// </summary>
    public enum LoadMemoryOperation
    {
        None,
        LoadAlways,
        LoadIfError
    }
}
