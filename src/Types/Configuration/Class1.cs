namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    internal interface IConfigurationWriter
    {
        void
            Write(
                string filePath,
                string controllerUserName,
                string catalogId,
                FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.MajorMinorRevision fwOsVersion,
                System.Collections.Generic.IEnumerable<FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.ICIPConfigObject> cipObjects);
    }

    #region interfaces

    /// <summary>
    /// Supplies the communication objects a controller starts with, chosen from its device data.
    /// </summary>
    internal interface IMicro800DefaultConfigurationProvider
    {
        System.Collections.Generic.IEnumerable
            <FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.ICIPConfigObject> GetDefaultConfigObjects(
                SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data micro800Data);
    }

    #endregion
}

namespace SELDALOR.AutomationInterface.Micro800.Utilities
{
    internal static class ControllerProjectConstants
    {
        internal const string FolderName = "Controller";
        internal const string ConfigFileName = "persist.ccwx";
        /// <summary>
        /// This is a relative path with Windows backslash separators, not a rooted one.
        /// </summary>
        internal const string CcwTemplatePath = @"Templates\ProjectTemplatesCache\TorvaZa";
        /// <summary>
        /// This path starts with FolderName, so renaming that folder means changing this value too.
        /// </summary>
        internal const string ProjMdbFile = @"Controller\PrjLibrary.mdb";
        internal const string ProjFileName = @"Controller.acfproj";
    }
}
