/*
 * Opens a Connected Components Workbench object store file and streams the configuration objects
 * stored for one controller. It passes on only those that implement ICIPConfigObject and drops
 * every other object the store returns.
 */
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using System.Collections.Generic;
using System.IO;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.AutomationInterface.Micro800.Configuration
{
    public class CcwConfigurationReader : IConfigurationReader
    {
        public IEnumerable<ICIPConfigObject> Read(string fileName, string controllerName)
        {
            // Because Read is an iterator, this check and the opening of the store run only when
            // enumeration begins, not when Read is called.
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException();
            }
            using (IObjectStore objectStore = ObjectStore.Open(fileName))
            {
                foreach (var obj in objectStore.Read(controllerName, true, false))
                {
                    var cipConfigObject = obj as ICIPConfigObject;
                    if (cipConfigObject != null)
                    {
                        yield return cipConfigObject;
                    }
                }
            }
        }
    }
}
