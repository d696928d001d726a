namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Deletion mode of the ASCII driver.
    /// </summary>
    public enum DeletionMode
    {
        None,
        Character,
        Word
    }
}
