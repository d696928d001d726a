/*
 * Holds one controller's catalog record: the merged attribute dictionary built by the catalog
 * provider, plus the Motion and feedback-motion definitions chosen there. Typed properties read
 * the dictionary through GetTdbValue, which falls back to a default when a key is missing, empty
 * or unconvertible. Feature checks combine catalog-ID substring tests, the firmware OS major
 * revision and a simulator marker in the ID. The image is fetched once, in the constructor, from
 * ControllerImageProvider.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.Micro800.Motion;
using SELDALOR.Micro800.Globalization;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Utilities;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Drawing;

namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    public class Micro800Data : DeviceData, IMicro800Data
    {
        /// <summary>
        /// The base constructor receives the dictionary's catalog ID, or the Micro800CatalogId
        /// constant when that key is missing or empty.
        /// </summary>
        public Micro800Data(Dictionary<string, object> propertyList, MotionTDB motion, FBMotionTDB fbMotion) : base(MetaDataXMLConstants.Controller, GetTdbValue<string>(propertyList, MetaDataXMLConstants.CatalogID, ControllerDataConstant.Micro800CatalogId))
        {
            PropertyList = propertyList;
            this.motion = motion;
            this.fbMotion = fbMotion;

            //Devices Image information
            this.DeviceImage = ControllerImageProvider.GetControllerImage(this.CatalogId);
        }

        public Dictionary<string, object> PropertyList { get; internal set; }
        public string Keywords { get; internal set; }
        private string TargetName
        {
            get
            {
                return GetTdbValue<string>(PropertyList, MetaDataXMLConstants.TargetName, string.Empty);
            }
        }
        /// <summary>
        /// Tests the catalog ID as stored, not upper-cased, for the 810, 820, 830, 850 and 870
        /// markers in that order, and returns the first family that matches. An ID with none of
        /// them gets Micro800FamilyName. DefaultAssignedName and ProductFamilyName both return this
        /// value.
        /// </summary>
        public override string SubCategory
        {
            get
            {
                if (!(CatalogId.Contains(ControllerDataConstant.Micro810CatalogId)))
                {
                    if (!(CatalogId.Contains(ControllerDataConstant.Micro820CatalogId)))
                    {
                        if (!(CatalogId.Contains(ControllerDataConstant.Micro830CatalogId)))
                        {
                            if (!(CatalogId.Contains(ControllerDataConstant.Micro850CatalogId)))
                            {
                                if (!(CatalogId.Contains(ControllerDataConstant.Micro870CatalogId)))
                                {
                                    return ControllerDataConstant.Micro800FamilyName;
                                }
                                else
                                {
                                    return ControllerDataConstant.Micro870FamilyName;
                                }
                            }
                            else
                            {
                                return ControllerDataConstant.Micro850FamilyName;
                            }
                        }
                        else
                        {
                            return ControllerDataConstant.Micro830FamilyName;
                        }
                    }
                    else
                    {
                        return ControllerDataConstant.Micro820FamilyName;
                    }
                }
                else
                {
                    return ControllerDataConstant.Micro810FamilyName;
                }
            }
        }
        public string TemplateFile
        {
            get
            {
                return GetTdbValue<string>(PropertyList, MetaDataXMLConstants.TemplateFile, string.Empty);
            }
        }
        public string DefaultAssignedName
        {
            get
            {
                return SubCategory;
            }
        }
        /// <summary>
        /// Derived from the last letter of TargetName, counting A as 1. For example, a name ending
        /// in "C" gives 'C' - 'A' + 1 = 3. A missing or empty target name gives 0.
        /// </summary>
        public ushort CcwVersion
        {
            get
            {
                if (string.IsNullOrEmpty(TargetName))
                {
                    return 0;
                }
                int value = Convert.ToUInt16(TargetName[TargetName.Length - 1]) - Convert.ToUInt16('A') + 1;
                return (ushort)value;
            }
        }
        /// <summary>
        /// Parsed by System.Version, which needs at least major.minor. An absent or empty value
        /// gives 0.1, while a one-part value such as "8" makes Version throw.
        /// </summary>
        public Version FirmwareOSRevision
        {
            get
            {
                return new Version(GetTdbValue<string>(PropertyList, MetaDataXMLConstants.FWOSVersion, "0.1"));
            }
        }
        /// <summary>
        /// These counts and sizes read integer attributes through GetTdbValue. A missing, empty or
        /// non-numeric value returns 0, and a 0x-prefixed value is passed to Utility.ParseAsInt32.
        /// </summary>
        public Int32 NumberOfPluginModules
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumUPM, 0);
            }
        }
        public Int32 NumberOfEmbeddedInputs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEmIn, 0);
            }
        }
        public Int32 NumberOfEmbeddedOutputs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEmOut, 0);
            }
        }
        public Int32 NumberOfLatchGroups
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumLatGp, 0);
            }
        }
        public Int32 NumberOfFilterGroups
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumFilGp, 0);
            }
        }
        public Int32 NumberOfPTOs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumPTO, 0);
            }
        }
        public Int32 NumberOfHSCs 
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumHSC, 0);
            }
        }
        public Int32 NumberOfEIIs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEII, 0);
            }
        }
        public Int32 NumberOfConfigurableEIIs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEIICfg, 0);
            }
        }
        public Int32 NumberOfSTIs
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumSTI, 0);
            }
        }
        public Int32 NumberOfEmbeddedSerialPorts
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEmSer, 0);
            }
        }
        public Int32 NumberOfEmbeddedEthernetPorts
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumEmEth, 0);
            }
        }
        public Int32 NumberOfExpansionModules
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.NumNEO, 0);
            }
        }
        public Int32 NumberOfInterrupts
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.TotalInt, 0);
            }
        }
        public Int32 MaxUserMemory
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.MaxUsrMem, 0);
            }
        }
        public Int32 MaxUserDataMemory
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.MaxUserDataMem, 0);
            }
        }
        public Int32 MaxLCDVariable
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.MaxLCDVar, 0);
            }
        }
        public Int32 BaseProductType
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.BaseProdType, 0);
            }
        }
        public Int32 ProductCode
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.ProdCode, 0);
            }
        }
        public Int32 Series
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.Series, 0);
            }
        }
        public Int32 TdbVersion
        {
            get
            {
                return GetTdbValue<Int32>(PropertyList, MetaDataXMLConstants.TDBVersion, 0);
            }
        }
        public string ProductFamilyName
        {
            get
            {
                return SubCategory;
            }
        }
        public string HscPlugInSupportValue
        {
            get
            {
                return GetTdbValue<string>(PropertyList, MetaDataXMLConstants.HSCPlugInSupport, string.Empty);
            }
        }
        public CIPProductID ProductId
        {
            get
            {
                // The firmware revision is cut to two parts, e.g. 12.1.3 becomes "12.1".
                // ProductCode is narrowed to UInt16 for the CIP product ID.
                return CIPProductID.ABPLCProductID(CatalogId, (UInt16)ProductCode, new MajorMinorRevision(this.FirmwareOSRevision.ToString(2)));
            }
        }
        public MotionTDB Motion
        {
            get
            {
                return motion;
            }
        }
        public FBMotionTDB FBMotion
        {
            get
            {
                return fbMotion;
            }
        }

        #region "Private Variables"
        private readonly FBMotionTDB fbMotion;
        private readonly MotionTDB motion;
        #endregion

        #region "Private helper functions"
        /// <summary>
        /// Returns defaultValue when the key is absent or its text is empty, and strings are
        /// returned as stored. Text starting with 0x (any case) goes to Utility.ParseAsInt32 with
        /// the default as its fallback, then is converted to T. Anything else goes through
        /// Convert.ChangeType with invariant number formatting, and a failed conversion also yields
        /// the default. For example, "16" gives 16 and "abc" gives the default.
        /// </summary>
        private static T GetTdbValue<T>(IDictionary<string, object> dict, string attributeId, T defaultValue)
            where T : IConvertible
        {
            if (!dict.ContainsKey(attributeId))
            {
                return defaultValue;
            }
            string stringValue = dict[attributeId].ToString();
            if (string.IsNullOrEmpty(stringValue))
            {
                return defaultValue;
            }

            NumberFormatInfo invariantFormat = CultureInfo.InvariantCulture.NumberFormat;
            if (typeof(T) == typeof(string))
            {
                return (T)(object)stringValue;
            }
            if (stringValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                int hexValue = Utility.ParseAsInt32(stringValue, defaultValue.ToInt32(invariantFormat), false);
                return (T)Convert.ChangeType(hexValue, typeof(T), invariantFormat);
            }
            try
            {
                return (T)Convert.ChangeType(stringValue, typeof(T), invariantFormat);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// The product code for which IsEmbeddedAnalogSupported answers false, even on an 810 or
        /// 820 ID.
        /// </summary>
        private const int Micro81012AwaProdCode = 112;
        #endregion
        #region APIs that can be moved to DataModel
        /// <summary>
        /// The RTC and remote LCD checks both depend only on the catalog ID being an 820, whatever
        /// the firmware.
        /// </summary>
        public bool IsEmbeddedRtcSupported()
        {
            return IsMicro820();
        }
        public bool IsRemoteLcdSupported()
        {
            return IsMicro820();
        }
        /// <summary>
        /// Any family except 810 qualifies once the firmware major revision reaches R8.
        /// </summary>
        public bool IsCommunicationAccessSupported()
        {
            return !IsMicro810() &&
                FirmwareOSRevision.Major >= PPICDConstants.R8_MAJORVERSION;
        }
        /// <summary>
        /// IsSdCardSupported, IsRecipeSupported and IsDatalogSupported share one rule. An 820
        /// always qualifies, even a simulator ID, because that test comes first. From R12 firmware,
        /// 830 and 870 qualify, and 850 does unless its ID is a simulator. Everything else is
        /// false.
        /// </summary>
        public bool IsSdCardSupported()
        {
            //R12_MAJORVERSION where sd card was introduced
            if (IsMicro820())
            {
                return true;
            }
            else if (FirmwareOSRevision.Major >= PPICDConstants.R12_MAJORVERSION)
            {
                if (IsMicro830() || IsMicro870())
                {
                    return true;
                }
                else if (IsMicro850())
                {
                    if (!IsSimulator())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public bool IsRecipeSupported()
        {
            if (IsMicro820())
            {
                return true;
            }
            else if (FirmwareOSRevision.Major >= PPICDConstants.R12_MAJORVERSION)
            {
                if (IsMicro830() || IsMicro870())
                {
                    return true;
                }
                else if (IsMicro850())
                {
                    if (!IsSimulator())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Firmware is not considered here. 820 and 870 always qualify, 850 only when not a
        /// simulator, and any other ID, such as 810 or 830, gets false.
        /// </summary>
        public bool IsEthernetSupported()
        {
            if (IsMicro820() || IsMicro870())
            {
                return true;
            }
            else if (IsMicro850())
            {
                if (!IsSimulator())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Simulators and entries without a unique key report no USB. Otherwise, the feature list
        /// that ControllerFeatureManager returns for the unique key must contain an Id equal, by
        /// ordinal comparison, to the USBPortCaption resource string.
        /// </summary>
        public bool IsUsbSupported()
        {
            if (IsSimulator())
            {
                return false;
            }
            string uniqueKey = GetTdbValue(PropertyList, MetaDataXMLConstants.UniqueKey, string.Empty);
            if (string.IsNullOrEmpty(uniqueKey))
            {
                return false;
            }
            var controllerFeatures = ControllerFeatureManager.Instance.GetControllerFeatures(uniqueKey);
            return controllerFeatures.Any(x => string.Equals(x.Id, PresentationAndUIRes.USBPortCaption, StringComparison.Ordinal));
        }
        /// <summary>
        /// Only 810 and 820 IDs can qualify, and even then not when the product code equals
        /// Micro81012AwaProdCode.
        /// </summary>
        public bool IsEmbeddedAnalogSupported()
        {
            if (!(IsMicro810() || IsMicro820()))
            {
                return false;
            }
            return this.ProductCode != Micro81012AwaProdCode;
        }
        /// <summary>
        /// The family and simulator checks upper-case the catalog ID and look for the marker
        /// anywhere in it. They are substring tests, not exact matches.
        /// </summary>
        public bool IsMicro810()
        {
            if (CatalogId.ToUpper().Contains(ControllerDataConstant.Micro810CatalogId))
            {
                return true;
            }
            return false;
        }
        public bool IsMicro820()
        {
            if (CatalogId.ToUpper().Contains(ControllerDataConstant.Micro820CatalogId))
            {
                return true;
            }
            return false;
        }
        public bool IsMicro830()
        {
            if (CatalogId.ToUpper().Contains(ControllerDataConstant.Micro830CatalogId))
            {
                return true;
            }
            return false;
        }
        public bool IsMicro850()
        {
            if (CatalogId.ToUpper().Contains(ControllerDataConstant.Micro850CatalogId))
            {
                return true;
            }
            return false;
        }
        public bool IsMicro870()
        {
            if (CatalogId.ToUpper().Contains(ControllerDataConstant.Micro870CatalogId))
            {
                return true;
            }
            return false;
        }
        public bool IsSimulator()
        {
            var catalogNumber = CatalogId.ToUpper();
            if (catalogNumber.Contains(ControllerDataConstant.SimulatorCatalogIdKey))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when the catalog provider found a Motion definition for this catalog ID whose
        /// revision exceptions exclude the firmware major revision.
        /// </summary>
        public bool IsMotionSupported()
        {
            return this.Motion != null;
        }
        /// <summary>
        /// 830, 850 and 870 IDs need R7 firmware and must not be simulators. 820 IDs need R10, and
        /// any other ID gets false.
        /// </summary>
        public bool IsDataProtectionSupported()
        {
            Version firmwareOsVersion = this.FirmwareOSRevision;
            if (IsMicro830() || IsMicro850() || IsMicro870())
            {
                if (IsSimulator())
                {
                    return false;
                }
                else if (firmwareOsVersion.Major >= PPICDConstants.R7_MAJORVERSION)
                {
                    return true;
                }
            }
            else if (IsMicro820())
            {
                if (firmwareOsVersion.Major >= PPICDConstants.R10_MAJORVERSION)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Simulator IDs never report HSC. Otherwise, only the firmware major revision measured
        /// against R8 decides, whatever the family.
        /// </summary>
        public bool IsHscSupported()
        {
            if (IsSimulator())
            {
                return false;
            }
            return FirmwareOSRevision.Major >= PPICDConstants.R8_MAJORVERSION;
        }
        /// <summary>
        /// Uses the same parser and attribute as the catalog provider's feedback check, so it
        /// agrees with the branch that decides whether FBMotion is attached.
        /// </summary>
        public bool IsFeedbackMotionSupported()
        {
            var hscSupportedModeParser = new HSCSupportedModeParser(HscPlugInSupportValue);
            return hscSupportedModeParser.IsFeedbackModeSupported();
        }

        public bool IsDatalogSupported()
        {
            //Log is more like recipe, and can be created on SD card at runtime.
            if (IsMicro820())
            {
                return true;
            }
            else if (FirmwareOSRevision.Major >= PPICDConstants.R12_MAJORVERSION)
            {
                if (IsMicro830() || IsMicro870())
                {
                    return true;
                }
                else if (IsMicro850())
                {
                    if (!IsSimulator())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Like the Ethernet check, this ignores firmware, but it also accepts 830 IDs.
        /// </summary>
        public bool IsModbusMappingSupported()
        {
            if (IsMicro820() || IsMicro830() || IsMicro870())
            {
                return true;
            }
            else if (IsMicro850())
            {
                if (!IsSimulator())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
