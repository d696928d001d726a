/*
 * Fixed names and backslash-separated relative paths for the controller project: its folder,
 * config file, project file, the project database within that folder, and a template folder.
 */
namespace SELDALOR.AutomationInterface.Micro800.Utilities
{
    internal static class ControllerProjectConstants
    {
        internal const string FolderName = "Controller";
        internal const string ConfigFileName = "persist.ccwx";
        internal const string CcwTemplatePath = @"Templates\ProjectTemplatesCache\TorvaZa";
        internal const string ProjMdbFile = @"Controller\PrjLibrary.mdb";
        internal const string ProjFileName = @"Controller.acfproj";
    }
}
