namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard
{
    /// <summary>
    /// What the controller loads from its memory card.
    /// </summary>
    public interface IMemoryCardSettings
    {
        LoadMemoryOperation LoadMemoryOperation { get; set; }
        bool IncludeLogicalValue { get; set; }
        bool OverwriteEthernetSettings { get; set; }
    }
}
