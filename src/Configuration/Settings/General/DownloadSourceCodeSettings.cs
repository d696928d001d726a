/*
 * Holds the download-source-code flag, true by default, and prints it as one labelled line;
 * GeneralConfigurationManager fills it from the project resource's IsEmbeddingSource.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;
using System.Text;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General
{
    public class DownloadSourceCodeSettings : IDownloadSourceCodeSettings
    {
        public DownloadSourceCodeSettings()
        {
            IsDownloadSourceCode = true;
        }

        public bool IsDownloadSourceCode { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Downlaod Source Code: " + IsDownloadSourceCode.ToString());
            return builder.ToString();
        }
    }
}
