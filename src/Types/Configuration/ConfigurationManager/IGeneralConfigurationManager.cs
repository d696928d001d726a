using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    /// <summary>
    /// Reads and writes the download source code option.
    /// </summary>
    public interface IGeneralConfigurationManager
    {
        IDownloadSourceCodeSettings GetDownloadSourceCodeSetting();
        void SetupDownloadSourceCodeSetting(IDownloadSourceCodeSettings settings);
    }
}
