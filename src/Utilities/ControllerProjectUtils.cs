using System;
using System.IO;

namespace SELDALOR.AutomationInterface.Micro800.Utilities
{
    /// <summary>
    /// Where the workbench is installed. The setting CCW_INSTALL_PATH (an environment variable)
    /// names the install folder; without it the path is empty and no controller template is found.
    /// </summary>
    internal static class ControllerProjectUtils
    {
        internal const string InstallPathSetting = "CCW_INSTALL_PATH";

        internal static string GetCcwInstallPath()
        {
            return Environment.GetEnvironmentVariable(InstallPathSetting) ?? string.Empty;
        }

        internal static DirectoryInfo GetCcwPackagesToLoadDirectoryInfo()
        {
            return new DirectoryInfo(Path.Combine(GetCcwInstallPath(), "PackagesToLoad"));
        }
    }
}
