/*
 * Writes a controller configuration file from the controller name, catalog number, major and minor
 * firmware revision, and CIP configuration objects.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    internal interface IConfigurationWriter
    {
        /// <summary>
        /// cipObjects is read only as an IEnumerable sequence.
        /// </summary>
        void
            Write(
                string filePath,
                string controllerUserName,
                string catalogId,
                FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.MajorMinorRevision fwOsVersion,
                System.Collections.Generic.IEnumerable<FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.ICIPConfigObject> cipObjects);
    }
}
