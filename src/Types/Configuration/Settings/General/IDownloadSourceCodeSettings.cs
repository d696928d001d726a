namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General
{
    /// <summary>
    /// Whether the project source is downloaded to the controller.
    /// </summary>
    public interface IDownloadSourceCodeSettings
    {
        bool IsDownloadSourceCode { get; set; }
    }
}
