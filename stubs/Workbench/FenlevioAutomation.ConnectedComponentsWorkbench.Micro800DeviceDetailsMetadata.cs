// Stand-in for the workbench host: the workbench's Micro800 device metadata and its constants.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// The GUID of each kind of CIP configuration object.
    /// </summary>
    public static class SuperTDBConstants
    {
        public static readonly Guid GUID_Identify = new Guid("5e1da10a-0000-4000-8000-000000000001");
        public static readonly Guid GUID_ProcessorHardware = new Guid("5e1da10a-0000-4000-8000-000000000002");
        public static readonly Guid GUID_UniversalPortConfig = new Guid("5e1da10a-0000-4000-8000-000000000003");
        public static readonly Guid GUID_StatusFile = new Guid("5e1da10a-0000-4000-8000-000000000004");
        public static readonly Guid GUID_IOConfig = new Guid("5e1da10a-0000-4000-8000-000000000005");
        public static readonly Guid GUID_IOAutoConfig = new Guid("5e1da10a-0000-4000-8000-000000000006");
        public static readonly Guid GUID_UPAutoConfig = new Guid("5e1da10a-0000-4000-8000-000000000007");
        public static readonly Guid GUID_WallClockTime = new Guid("5e1da10a-0000-4000-8000-000000000008");
        public static readonly Guid GUID_MemoryModule = new Guid("5e1da10a-0000-4000-8000-000000000009");
        public static readonly Guid GUID_TrimPot = new Guid("5e1da10a-0000-4000-8000-00000000000a");
        public static readonly Guid GUID_FaultLog = new Guid("5e1da10a-0000-4000-8000-00000000000b");
        public static readonly Guid GUID_FaultLogEnhanced = new Guid("5e1da10a-0000-4000-8000-00000000000c");
        public static readonly Guid GUID_LCDOBJ = new Guid("5e1da10a-0000-4000-8000-00000000000d");
        public static readonly Guid GUID_EmbeddedEDS = new Guid("5e1da10a-0000-4000-8000-00000000000e");
        public static readonly Guid GUID_RTCFile = new Guid("5e1da10a-0000-4000-8000-00000000000f");
        public static readonly Guid GUID_RemoteLCDConfig = new Guid("5e1da10a-0000-4000-8000-000000000010");
        public static readonly Guid GUID_RemoteLCDBootConfig = new Guid("5e1da10a-0000-4000-8000-000000000011");
        public static readonly Guid GUID_DatalogConfig = new Guid("5e1da10a-0000-4000-8000-000000000012");
        public static readonly Guid GUID_RecipeConfig = new Guid("5e1da10a-0000-4000-8000-000000000013");
        public static readonly Guid GUID_SerialPort = new Guid("5e1da10a-0000-4000-8000-000000000014");
        public static readonly Guid GUID_ASCII = new Guid("5e1da10a-0000-4000-8000-000000000015");
        public static readonly Guid GUID_DF1 = new Guid("5e1da10a-0000-4000-8000-000000000016");
        public static readonly Guid GUID_Modbus = new Guid("5e1da10a-0000-4000-8000-000000000017");
        public static readonly Guid GUID_MODBUSMAP = new Guid("5e1da10a-0000-4000-8000-000000000018");
        public static readonly Guid GUID_USB = new Guid("5e1da10a-0000-4000-8000-000000000019");
        public static readonly Guid GUID_DataProtection = new Guid("5e1da10a-0000-4000-8000-00000000001a");
        public static readonly Guid GUID_TCPIP = new Guid("5e1da10a-0000-4000-8000-00000000001b");
        public static readonly Guid GUID_EthernetLink = new Guid("5e1da10a-0000-4000-8000-00000000001c");
        public static readonly Guid GUID_ExpansionIOConfig = new Guid("5e1da10a-0000-4000-8000-00000000001d");
        public static readonly Guid GUID_ExpansionIOAutoConfig = new Guid("5e1da10a-0000-4000-8000-00000000001e");
        public static readonly Guid GUID_ExpansionIOInputData = new Guid("5e1da10a-0000-4000-8000-00000000001f");
        public static readonly Guid GUID_CIPMotion = new Guid("5e1da10a-0000-4000-8000-000000000020");
        public static readonly Guid GUID_CIPFBMotion = new Guid("5e1da10a-0000-4000-8000-000000000021");
        public static readonly Guid GUID_MotionHSCApplication = new Guid("5e1da10a-0000-4000-8000-000000000022");
        public static readonly Guid GUID_MiscellaneousConfig = new Guid("5e1da10a-0000-4000-8000-000000000023");
        public static readonly Guid GUID_HSCInstructions = new Guid("5e1da10a-0000-4000-8000-000000000024");
        public static readonly Guid GUID_MiscellaneousConfig2 = new Guid("5e1da10a-0000-4000-8000-000000000025");
    }

    /// <summary>
    /// Firmware major revisions that features start at, and the range of the TCP/IP inactivity
    /// timeout in minutes.
    /// </summary>
    public static class PPICDConstants
    {
        public const int R7_MAJORVERSION = 7;
        public const int R8_MAJORVERSION = 8;
        public const int R9_MAJORVERSION = 9;
        public const int R10_MAJORVERSION = 10;
        public const int R11_MAJORVERSION = 11;
        public const int R12_MAJORVERSION = 12;
        public const ushort MinInactivityTimeout = 1;
        public const ushort MaxInactivityTimeout = 120;
    }

    /// <summary>
    /// Element and attribute names of the device metadata.
    /// </summary>
    public static class MetaDataXMLConstants
    {
        public const string Controllers = "Controllers";
        public const string Controller = "Controller";
        public const string CustomFields = "CustomFields";
        public const string RawTDB = "RawTDB";
        public const string UniqueKey = "UniqueKey";
        public const string CatalogID = "CatalogID";
        public const string TemplateFile = "TemplateFile";
        public const string TargetName = "TargetName";
        public const string FWOSVersion = "FWOSVersion";
        public const string HSCPlugInSupport = "HSCPlugInSupport";
        public const string NumUPM = "NumUPM";
        public const string NumEmIn = "NumEmIn";
        public const string NumEmOut = "NumEmOut";
        public const string NumLatGp = "NumLatGp";
        public const string NumFilGp = "NumFilGp";
        public const string NumPTO = "NumPTO";
        public const string NumHSC = "NumHSC";
        public const string NumEII = "NumEII";
        public const string NumEIICfg = "NumEIICfg";
        public const string NumSTI = "NumSTI";
        public const string NumEmSer = "NumEmSer";
        public const string NumEmEth = "NumEmEth";
        public const string NumNEO = "NumNEO";
        public const string TotalInt = "TotalInt";
        public const string MaxUsrMem = "MaxUsrMem";
        public const string MaxUserDataMem = "MaxUserDataMem";
        public const string MaxLCDVar = "MaxLCDVar";
        public const string BaseProdType = "BaseProdType";
        public const string ProdCode = "ProdCode";
        public const string Series = "Series";
        public const string TDBVersion = "TDBVersion";
    }

    /// <summary>
    /// The device metadata files embedded in this assembly.
    /// </summary>
    public static class Micro800DeviceDetailsMetadataRes
    {
        public static string SuperTDB
        {
            get { return ReadEmbedded("SuperTDB.xml"); }
        }

        public static string DeviceImages
        {
            get { return ReadEmbedded("DeviceImages.xml"); }
        }

        private static string ReadEmbedded(string fileName)
        {
            using (var stream = typeof(Micro800DeviceDetailsMetadataRes).Assembly.GetManifestResourceStream("WorkbenchStandIn.Metadata." + fileName))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Loads controller images from the Images folder of the workbench install, named by the
    /// setting CCW_INSTALL_PATH: <c>&lt;install&gt;/Images/&lt;imageName&gt;.png</c>.
    /// </summary>
    public static class ControllerImageManager
    {
        /// <summary>
        /// A copy of the image, so the file is not held open; null when the file is missing.
        /// </summary>
        public static Image GetControllerImage(string imageName)
        {
            string installPath = Environment.GetEnvironmentVariable("CCW_INSTALL_PATH");
            if (string.IsNullOrWhiteSpace(installPath) || string.IsNullOrWhiteSpace(imageName))
            {
                return null;
            }
            string imagePath = Path.Combine(installPath, "Images", imageName + ".png");
            if (!File.Exists(imagePath))
            {
                return null;
            }
            // Read through a stream: Image.FromFile does not follow MONO_IOMAP paths.
            using (var stream = File.OpenRead(imagePath))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }

    /// <summary>
    /// A file that holds the configuration objects of controllers.
    /// </summary>
    public interface IObjectStore : IDisposable
    {
        /// <summary>
        /// Writes the identity of the controller: its name, catalog number and firmware revision.
        /// </summary>
        void Write(string controllerName, string catalogId, int majorRevision, int minorRevision);

        /// <summary>
        /// Writes the objects of the controller with all their values.
        /// </summary>
        void Write(string controllerName, ICIPConfigObject[] cipObjects);

        /// <summary>
        /// Reads the objects of the controller back as new objects. The library always asks for new
        /// objects without the identity, which is all the stand-in gives.
        /// </summary>
        IEnumerable<object> Read(string controllerName, bool createObjects, bool includeIdentity);
    }
}
