// Stand-in for the workbench host: the CIP configuration objects of a Micro800 controller. Each
// object keeps its values in plain properties with plain defaults; ObjectStore writes and reads
// them all. MappingUtility and the data log and recipe managers write their XML files.
using System;
using System.Xml.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class IdentityObject : CIPObject
    {
        public IdentityObject(CIPProductID productId)
        {
            ProductID = productId;
        }

        private IdentityObject()
        {
        }

        public CIPProductID ProductID { get; set; }

        /// <summary>
        /// The catalog number of the controller.
        /// </summary>
        public string ProductName
        {
            get { return ProductID.ProductName; }
        }

        public string Assigned_Name { get; set; }

        public string Assigned_Description { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_Identify;
        }
    }

    public class ProcessorHardwareInformation : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ProcessorHardware;
        }
    }

    public class IOAutoConfig : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_IOAutoConfig;
        }
    }

    public class WallClockTimeObject : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_WallClockTime;
        }
    }

    public class MemoryModule : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MemoryModule;
        }
    }

    public class TrimPot : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TrimPot;
        }
    }

    public class TechnicalSupportFaultLog : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_FaultLog;
        }
    }

    public class TechnicalSupportFaultLogEnhanced : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_FaultLogEnhanced;
        }
    }

    public class EmbeddedEDS : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_EmbeddedEDS;
        }
    }

    public class MB_Server : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MODBUSMAP;
        }
    }

    public class ExpansionIOConfig : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ExpansionIOConfig;
        }
    }

    public class ExpansionIOAutoConfig : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ExpansionIOAutoConfig;
        }
    }

    public class ExpansionIOInputData : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ExpansionIOInputData;
        }
    }

    public class MotionHSCApplicationCIP : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MotionHSCApplication;
        }
    }

    public class MiscellaneousConfiguration : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MiscellaneousConfig;
        }
    }

    public class HSCInstructionsCIP : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_HSCInstructions;
        }
    }

    public class UniversalPortConfig : CIPObject
    {
        public UniversalPortConfig(ushort slotCount)
        {
            SlotCount = slotCount;
        }

        private UniversalPortConfig()
        {
        }

        /// <summary>
        /// The number of plug-in module slots.
        /// </summary>
        public ushort SlotCount { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_UniversalPortConfig;
        }
    }

    public class UPAutoConfig : CIPObject
    {
        public UPAutoConfig(ushort slotCount)
        {
            SlotCount = slotCount;
        }

        private UPAutoConfig()
        {
        }

        /// <summary>
        /// The number of plug-in module slots.
        /// </summary>
        public ushort SlotCount { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_UPAutoConfig;
        }
    }

    public class IOConfig : CIPObject
    {
        public IOConfig(object controllerData)
        {
            ControllerData = controllerData;
        }

        private IOConfig()
        {
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_IOConfig;
        }
    }

    public class SystemStatus : CIPObject
    {
        public byte RunOnPowerUp { get; set; }

        public byte OverrideFaultOnPowerUp { get; set; }

        public byte LoadAlways { get; set; }

        public byte MMLoadOnError { get; set; }

        public bool MMLoadLogicalValue { get; set; }

        public bool IgnoreEthernetSettings { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_StatusFile;
        }
    }

    public class LCDObject : CIPObject
    {
        public LCDObject()
        {
            Control = new LcdControl();
            BKTM = 30;
            CNST = 25;
        }

        public bool LCDPresent { get; set; }

        /// <summary>
        /// Backlight time.
        /// </summary>
        public ushort BKTM { get; set; }

        /// <summary>
        /// Contrast, in the device's range.
        /// </summary>
        public ushort CNST { get; set; }

        public ushort PButtonActive { get; set; }

        public LcdControl Control { get; set; }

        public class LcdControl
        {
            public bool BACKON { get; set; }

            public bool BACKTIME { get; set; }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_LCDOBJ;
        }
    }

    public class RealTimeClock : CIPObject
    {
        public RealTimeClock(object controllerData)
        {
            ControllerData = controllerData;
        }

        private RealTimeClock()
        {
        }

        public bool IsRunModeClockChangeEnabled { get; set; }

        public bool IsFreeRunningRtcOptionEnabled { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RTCFile;
        }
    }

    public class RemoteLCDConfig : CIPObject
    {
        public RemoteLCDConfig()
        {
            BacklightTime = 30;
            LCDContrast = 50;
        }

        public bool UserConfigured { get; set; }

        public ushort BacklightTime { get; set; }

        public ushort LCDContrast { get; set; }

        public ushort P_Button { get; set; }

        /// <summary>
        /// The low bits hold the backlight mode.
        /// </summary>
        public ushort ControlWord { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RemoteLCDConfig;
        }
    }

    public class RemoteLCDBootMessageConfig : CIPObject
    {
        public RemoteLCDBootMessageConfig()
        {
            BootMessage = string.Empty;
            CBMFont = 2;
            CBM_Time = 3;
        }

        public string BootMessage { get; set; }

        public ushort CBMFont { get; set; }

        public ushort CBM_Time { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RemoteLCDBootConfig;
        }
    }

    public class DatalogObject : CIPObject
    {
        public DatalogObject(DLG_Manager manager)
        {
            DLG_Manager = manager;
        }

        private DatalogObject()
        {
        }

        public DLG_Manager DLG_Manager { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DatalogConfig;
        }
    }

    public class RecipeObject : CIPObject
    {
        public RecipeObject(RCP_Manager manager)
        {
            RCP_Manager = manager;
        }

        private RecipeObject()
        {
        }

        public RCP_Manager RCP_Manager { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RecipeConfig;
        }
    }

    public class SerialPortObject : CIPObject
    {
        public SerialPortObject()
        {
            BaudRate = 38400;
            DataBits = eDataBits.B8;
        }

        public eComDriver ComDriver { get; set; }

        public uint BaudRate { get; set; }

        public eParity Parity { get; set; }

        public eStopBits StopBits { get; set; }

        public eDataBits DataBits { get; set; }

        public eControlLine ControlLine { get; set; }

        public ushort RTSSendDelay { get; set; }

        public ushort RTSOffDelay { get; set; }

        public enum eComDriver
        {
            NoProtocol,
            Ascii,
            Df1,
            Modbus
        }

        public enum eParity
        {
            None,
            Odd,
            Even
        }

        public enum eStopBits
        {
            B1,
            B2
        }

        public enum eDataBits
        {
            B7,
            B8
        }

        public enum eControlLine
        {
            None,
            RTS,
            DTR
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_SerialPort;
        }
    }

    public class ASCIIComDriverObject : CIPObject
    {
        public ASCIIComDriverObject()
        {
            AppendChars = new byte[0];
            TermiChars = new byte[0];
        }

        public eDeletionMode DeletionMode { get; set; }

        public bool EchoMode { get; set; }

        public bool XONXOFFEnable { get; set; }

        public byte[] AppendChars { get; set; }

        public byte[] TermiChars { get; set; }

        public enum eDeletionMode
        {
            None,
            Character,
            Word
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ASCII;
        }
    }

    public class DF1ComDriverObject : CIPObject
    {
        public ushort StationAddress { get; set; }

        public ushort AckTimeout { get; set; }

        public ushort NakReceiveLimit { get; set; }

        public ushort TransmitRetries { get; set; }

        public ushort DF1ENQTransmitLimit { get; set; }

        public bool DuplicateDetection { get; set; }

        public eErrorDetection ErrorDetection { get; set; }

        public eEmbeddedResponse EmbeddedResponseEnable { get; set; }

        public enum eErrorDetection
        {
            BCC,
            CRC
        }

        public enum eEmbeddedResponse
        {
            Disable,
            Enable
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DF1;
        }
    }

    public class ModbusSerialLinkObject : CIPObject
    {
        public ModbusSerialLinkObject()
        {
            Delay = new ModbusDelay();
            Characteristics = new ModbusCharacteristics();
        }

        public eModbusRole ModbusRole { get; set; }

        public ModbusDelay Delay { get; set; }

        public ushort ResponseTimer { get; set; }

        public ushort UnitAddress { get; set; }

        public ModbusCharacteristics Characteristics { get; set; }

        public enum eModbusRole
        {
            Server,
            Client,
            Maintainer
        }

        public enum eMedia
        {
            RS232,
            RTUMaster,
            RTUSlave
        }

        public class ModbusDelay
        {
            public ushort BroadcastPause { get; set; }

            public ushort RTSPreDelay { get; set; }

            public ushort RTSPostDelay { get; set; }

            public ushort Gap { get; set; }
        }

        public class ModbusCharacteristics
        {
            public eMedia Media { get; set; }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_Modbus;
        }
    }

    public class USBComDriverObject : CIPObject
    {
        public eStatus Status { get; set; }

        public enum eStatus
        {
            Enable,
            Disable
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_USB;
        }
    }

    public class TCPIPObject : CIPObject
    {
        public TCPIPObject(object controllerData)
        {
            ControllerData = controllerData;
            ConfControl = new TcpConfControl();
            InterfaceConfiguration = new TcpInterfaceConfiguration();
            InactivityTimeout = 30;
        }

        private TCPIPObject()
            : this(null)
        {
        }

        public TcpConfControl ConfControl { get; set; }

        /// <summary>
        /// Whether the controller detects a duplicate IP address.
        /// </summary>
        public bool SelectACD { get; set; }

        public TcpInterfaceConfiguration InterfaceConfiguration { get; set; }

        public bool InactivityTimeoutEnabled { get; set; }

        public ushort InactivityTimeout { get; set; }

        public enum eStartupConfig
        {
            Static,
            Dhcp
        }

        public class TcpConfControl
        {
            public eStartupConfig StartupConfig { get; set; }
        }

        /// <summary>
        /// Addresses in host byte order.
        /// </summary>
        public class TcpInterfaceConfiguration
        {
            public uint IPAddress { get; set; }

            public uint NetworkMask { get; set; }

            public uint GatewayAddress { get; set; }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TCPIP;
        }
    }

    public class EthernetLinkObject : CIPObject
    {
        public EthernetLinkObject()
        {
            InterfaceControl = new EthInterfaceControl();
        }

        public eAdminState AdminState { get; set; }

        public EthInterfaceControl InterfaceControl { get; set; }

        public enum eAdminState
        {
            Enable,
            Disable
        }

        public enum eDuplexMode
        {
            Half,
            Full
        }

        public enum eInfSpeed
        {
            Speed10,
            Speed100
        }

        public class EthInterfaceControl
        {
            public EthInterfaceControl()
            {
                ControlBits = new EthControlBits { Autonegotiate = true, ForcedDuplexMode = eDuplexMode.Full };
                ForcedInfSpeed = eInfSpeed.Speed100;
            }

            public EthControlBits ControlBits { get; set; }

            public eInfSpeed ForcedInfSpeed { get; set; }
        }

        public class EthControlBits
        {
            public bool Autonegotiate { get; set; }

            public eDuplexMode ForcedDuplexMode { get; set; }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_EthernetLink;
        }
    }

    public class MiscellaneousConfiguration2 : CIPObject
    {
        /// <summary>
        /// Whether the Modbus TCP server runs.
        /// </summary>
        public bool IsEnabledDisModbus { get; set; }

        public bool HardFaultAutoRestart { get; set; }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MiscellaneousConfig2;
        }
    }

    /// <summary>
    /// Writes the Modbus register map of a controller.
    /// </summary>
    public static class MappingUtility
    {
        /// <summary>
        /// Writes the map as an MbSrvConf element; the stand-in maps no registers, so it is empty.
        /// </summary>
        public static void SaveToXMLFile(MB_Server server, string filePath)
        {
            new XDocument(new XElement("MbSrvConf")).Save(filePath);
        }
    }
}

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection
{
    using System;
    using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
    using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    public class DataProtectionConfig : CIPObject
    {
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DataProtection;
        }
    }
}

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    using System.Xml.Linq;

    public class DLGRCP_Config
    {
    }

    /// <summary>
    /// The data logs of a controller family, written to their XML file.
    /// </summary>
    public class DLG_Manager
    {
        public DLG_Manager(DLGRCP_Config config, string productFamilyName)
        {
            ProductFamilyName = productFamilyName;
        }

        private DLG_Manager()
        {
        }

        public string ProductFamilyName { get; private set; }

        public string DATA_XML_FILE
        {
            get { return "Datalog.xml"; }
        }

        /// <summary>
        /// Writes the family's data logs; the stand-in keeps none, so the element is empty.
        /// </summary>
        public void SaveToXMLFile(string filePath)
        {
            new XDocument(new XElement("Datalogs", new XAttribute("Family", ProductFamilyName ?? string.Empty))).Save(filePath);
        }
    }

    /// <summary>
    /// The recipes of a controller family, written to their XML file.
    /// </summary>
    public class RCP_Manager
    {
        public RCP_Manager(DLGRCP_Config config, string productFamilyName)
        {
            ProductFamilyName = productFamilyName;
        }

        private RCP_Manager()
        {
        }

        public string ProductFamilyName { get; private set; }

        public string DATA_XML_FILE
        {
            get { return "Recipe.xml"; }
        }

        /// <summary>
        /// Writes the family's recipes; the stand-in keeps none, so the element is empty.
        /// </summary>
        public void SaveToXMLFile(string filePath)
        {
            new XDocument(new XElement("Recipes", new XAttribute("Family", ProductFamilyName ?? string.Empty))).Save(filePath);
        }
    }
}
