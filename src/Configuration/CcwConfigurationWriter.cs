/*
 * Saves a controller's configuration into an object store file: first the controller identity
 * (name, catalog ID, firmware major and minor revision), then all CIP objects. Modbus map, datalog
 * and recipe objects, when present, are also exported as XML files in the same directory as the
 * store file. These exports happen while the store is still open.
 */
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.AutomationInterface.Micro800.Configuration
{
    public class CcwConfigurationWriter : IConfigurationWriter
    {
        public void Write(string filePath, string controllerUserName, string catalogId, MajorMinorRevision fwOsVersion, IEnumerable<ICIPConfigObject> cipObjects)
        {
            if (string.IsNullOrEmpty(controllerUserName))
                throw new ArgumentNullException("Controller User Name Cannot be Null or Empty.");

            // cipObjects is enumerated several times below (Any, ToArray and three FirstOrDefault
            // searches), so a lazily produced sequence is produced again on each pass.
            if (cipObjects == null || !cipObjects.Any())
                throw new ArgumentNullException("No CIP Objects to Write.  Was Initialize() called?");

            using (IObjectStore objStore = ObjectStore.Open(filePath, true))
            {
                // MajorRev and MinorRev are cast to int for the store's identity write.
                objStore.Write(controllerUserName, catalogId, (int)fwOsVersion.MajorRev, (int)fwOsVersion.MinorRev);
                objStore.Write(controllerUserName, cipObjects.ToArray());

                // Only the first object with the Modbus map GUID is exported, and only if it is an
                // MB_Server. The XML name is fixed, so it replaces any MbSrvConf.xml already
                // beside the store file.
                MB_Server mbserver = cipObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_MODBUSMAP) as MB_Server;
                if (mbserver != null)
                {
                    string directoryPath = Path.GetDirectoryName(filePath);
                    string xmlFileName = "MbSrvConf.xml";
                    string fileFullPath = Path.Combine(directoryPath, xmlFileName);
                    MappingUtility.SaveToXMLFile(mbserver, fileFullPath);
                }

                // Write other data models, Datalog, Recipe
                string directoryOfLDFile = Directory.GetParent(filePath).FullName;

                DatalogObject dlgObject = cipObjects.FirstOrDefault(O => O.GetGuid() == SuperTDBConstants.GUID_DatalogConfig) as DatalogObject;
                if (dlgObject != null)
                {
                    // Unlike the Modbus export, the datalog and recipe file names come from their
                    // managers' DATA_XML_FILE values.
                    string fileFullPath = Path.Combine(directoryOfLDFile, dlgObject.DLG_Manager.DATA_XML_FILE);
                    dlgObject.DLG_Manager.SaveToXMLFile(fileFullPath);
                }

                RecipeObject rcpObject = cipObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_RecipeConfig) as RecipeObject;
                if (rcpObject != null)
                {
                    string fileFullPath = Path.Combine(directoryOfLDFile, rcpObject.RCP_Manager.DATA_XML_FILE);
                    rcpObject.RCP_Manager.SaveToXMLFile(fileFullPath);
                }
            }
        }
    }
}
