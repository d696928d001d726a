/*
 * Builds controller catalog entries from the merged super TDB XML. Each child of the Controllers
 * element is flattened into an attribute dictionary and kept only if a template exists for its
 * unique key. It is then matched against the Motion definitions in the same tree and wrapped in a
 * Micro800Data with localized description text. SuperTdbElement parses and merges the XML once per
 * provider instance and then shares it with ControllerTdbEntries, Motions and FBMotion. Results
 * are produced lazily, so each enumeration rebuilds the data objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Micro800.Utilities;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.Micro800.Motion;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Utilities;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using FenlevioAutomation.ConnectedComponentsWorkbench.CCWUtilities.AddDevice;

namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    [Export(typeof(IDeviceCatalogProvider))]
    public class ControllerCatalogProvider : IDeviceCatalogProvider
    {
        /// <summary>
        /// Maps every controller entry through CreateData with the fixed en-US CultureInfo.
        /// OfType&lt;T&gt; then drops the null results for skipped entries, along with anything not
        /// assignable to T. The query is deferred, so nothing is built until the caller enumerates
        /// it.
        /// </summary>
        public IEnumerable<T> GetDeviceDetailsOfType<T>()
            where T : IDeviceData
        {
            return ControllerTdbEntries.Select(tdbEntry => CreateData(tdbEntry, CultureInfo)).OfType<T>();
        }

        internal IEnumerable<IMicro800Data> GetControllerCatalogDetails()
        {
            return GetDeviceDetailsOfType<IMicro800Data>();
        }

        private IDeviceData CreateData(XElement e, CultureInfo cultureInfo)
        {
            // The element's own attributes are collected first, keyed by local name. Later sources
            // only add keys not already present, so these values take precedence.
            Dictionary<string, object> controllerSuperTdbInfo = e.Attributes().ToDictionary(att => att.Name.LocalName, att => (object)att.Value);
            //Since Plugins device.tdb are mapped to controller.supertdb, they don't have attributes.
            //Hence null is returned from here. In that case "GetControllerCatalogDetails" will not 
            //return the list of plugin modules. 
            if (!controllerSuperTdbInfo.Any())
            {
                return null;
            }

            // A missing unique key becomes an empty string, which IsControllerTemplateExist
            // rejects, so the entry is skipped.
            string uniqueID = (controllerSuperTdbInfo.ContainsKey(MetaDataXMLConstants.UniqueKey))
                ? controllerSuperTdbInfo[MetaDataXMLConstants.UniqueKey].ToString() : string.Empty;

            if (!IsControllerTemplateExist(uniqueID))
            {
                return null;
            }

            var customFieldsElement = e.Element(MetaDataXMLConstants.CustomFields);

            if (customFieldsElement != null)
            {
                // CustomFields and then RawTDB fill in only keys still missing, so RawTDB has the
                // lowest precedence. For example, if the element and RawTDB both define CatalogID,
                // the element's value stays.
                foreach (var item in customFieldsElement.Attributes().Where(att => !controllerSuperTdbInfo.ContainsKey(att.Name.LocalName)))
                {
                    controllerSuperTdbInfo.Add(item.Name.LocalName, item.Value);
                }
            }

            var rawTdbElement = e.Element(MetaDataXMLConstants.RawTDB);

            if (rawTdbElement != null)
            {
                foreach (var item in rawTdbElement.Attributes().Where(att => !controllerSuperTdbInfo.ContainsKey(att.Name.LocalName)))
                {
                    controllerSuperTdbInfo.Add(item.Name.LocalName, item.Value);
                }
            }

            // Falls back to "0.1" when the key is absent. Its major part drives both the R8 check
            // and the motion revision exceptions below.
            MajorMinorRevision fwosRevision = new MajorMinorRevision(controllerSuperTdbInfo.ContainsKey(MetaDataXMLConstants.FWOSVersion) ? controllerSuperTdbInfo[MetaDataXMLConstants.FWOSVersion].ToString() : "0.1");
            string catalogID = controllerSuperTdbInfo.ContainsKey(MetaDataXMLConstants.CatalogID) ? controllerSuperTdbInfo[MetaDataXMLConstants.CatalogID].ToString() : string.Empty;
            bool isMicro820 = catalogID.ToUpper().Contains(ControllerDataConstant.Micro820CatalogId);
            bool isDeviceUpgradedToR8 = fwosRevision.MajorRev >= PPICDConstants.R8_MAJORVERSION;
            string hscPlugInSupport = controllerSuperTdbInfo.ContainsKey(MetaDataXMLConstants.HSCPlugInSupport) ? controllerSuperTdbInfo[MetaDataXMLConstants.HSCPlugInSupport].ToString() : string.Empty;
            HSCSupportedModeParser hscSupportedModeParser = new HSCSupportedModeParser(hscPlugInSupport);
            bool isFeedbackMotionSupported = hscSupportedModeParser.IsFeedbackModeSupported();

            MotionTDB matchingMotion = null;

            // Picks the first Motion definition whose Target equals the catalog ID exactly and
            // whose comma-separated RevisionException list does not contain the firmware major
            // revision. For example, with "5,7" a controller at major 7 skips that definition.
            // Every entry must parse as a ushort, or ushort.Parse throws and the whole enumeration
            // fails.
            foreach (var motion in Motions)
            {
                var exceptionList = motion.RevisionException.Split(',').Select(ushort.Parse).ToList();
                if (motion.Target == catalogID && !exceptionList.Contains(fwosRevision.MajorRev))
                {
                    matchingMotion = motion;
                    break;
                }
            }

            FBMotionTDB fbMotionTdbInfo = null;
            // The feedback-motion definition is attached for a Micro820 catalog at R8 firmware or
            // later, or when the HSC plug-in data reports feedback mode. Otherwise it stays null.
            if ((isMicro820 && isDeviceUpgradedToR8) || isFeedbackMotionSupported)
            {
                fbMotionTdbInfo = FBMotion;
            }

            // Description, additional description and keywords are looked up by catalog ID in the
            // given culture, which through GetDeviceDetailsOfType is always en-US.
            return new Micro800Data(controllerSuperTdbInfo, matchingMotion, fbMotionTdbInfo) { Description = _catalogDetailsProvider.GetDeviceDescriptionById(catalogID, cultureInfo), AdditionalDescription = _catalogDetailsProvider.GetDeviceAdditionalDescriptionById(catalogID, cultureInfo), Keywords = _catalogDetailsProvider.GetDeviceKeywordById(catalogID, cultureInfo) };
        }

        /// <summary>
        /// This method checks if controller template zip exist in Templates folder
        /// </summary>
        /// <param name="uniqueID">controller uniqueID</param>
        /// <returns>true if zip is available, otherwise false</returns>
        private bool IsControllerTemplateExist(string uniqueID)
        {
            string templatecontrollerFolderPath = string.Empty;

            if (!string.IsNullOrWhiteSpace(uniqueID))
            {
                string templateFileName = uniqueID + ".zip";
                string installPath = ControllerProjectUtils.GetCcwInstallPath();

                if (string.IsNullOrWhiteSpace(installPath))
                {
                    return false;
                }

                templatecontrollerFolderPath = Path.Combine(installPath, ControllerProjectConstants.CcwTemplatePath);
                string templateFilepath = Path.Combine(templatecontrollerFolderPath, templateFileName);

                return Directory.Exists(templateFilepath);
            }
            return false;
        }

        #region "Private fields"
        private readonly CatalogDetailsProvider _catalogDetailsProvider = new CatalogDetailsProvider();
        private readonly CultureInfo _cultureInfo = new CultureInfo("en-US");
        internal CultureInfo CultureInfo { get { return _cultureInfo; } }

        private XElement _superTdbElement;
        private IEnumerable<XElement> _controllerTdbEntries;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XElement SuperTdbElement
        {
            get
            {
                // Parses the embedded resource once, then lets MergeManager merge further content
                // into that same element before anything reads it. Later accesses reuse the merged
                // tree.
                if (_superTdbElement == null)
                {
                    _superTdbElement = XElement.Parse(Micro800DeviceDetailsMetadataRes.SuperTDB);
                    ControlInfoCollector.MergeManager.MergeSuperTdb(_superTdbElement);
                }
                return _superTdbElement;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IEnumerable<XElement> ControllerTdbEntries
        {
            get
            {
                // Cached after the first successful lookup. If the Controllers element is missing,
                // the field stays null and the lookup is retried on the next access. Elements() is
                // a live query over the cached tree.
                if (_controllerTdbEntries == null && SuperTdbElement != null)
                {
                    XElement controllersEntry = SuperTdbElement.Element(XName.Get(MetaDataXMLConstants.Controllers));
                    if (controllersEntry != null)
                    {
                        _controllerTdbEntries = controllersEntry.Elements();
                    }
                }
                return _controllerTdbEntries;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IEnumerable<MotionTDB> Motions
        {
            get
            {
                // Not cached: each access scans all descendants at any depth and deserializes the
                // Motion elements anew, which happens once per controller in CreateData. Elements
                // lacking a Target attribute, or targeting "FBMotion", are left to FBMotion or
                // ignored.
                return SuperTdbElement.Descendants().Where(elem => elem.Name == "Motion" && elem.Attribute("Target") != null && elem.Attribute("Target").Value.ToString() != "FBMotion").Select(ObjectXMLSerializer<MotionTDB>.LoadFromXElement);
            }
        }

        private FBMotionTDB FBMotion
        {
            get
            {
                if (SuperTdbElement == null)
                {
                    return null;
                }

                // Returns the first "FBMotion"-targeted Motion element at any depth, deserialized,
                // or null when there is none.
                XElement motionElement = SuperTdbElement.Descendants().FirstOrDefault(elem => elem.Name == "Motion" && elem.Attribute("Target") != null && elem.Attribute("Target").Value.ToString() == "FBMotion");

                return motionElement == null ? null : ObjectXMLSerializer<FBMotionTDB>.LoadFromXElement(motionElement);
            }
        }
        #endregion
    }
}
