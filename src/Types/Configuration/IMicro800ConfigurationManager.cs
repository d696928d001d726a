/*
 * Declares the settings surface of one Micro800 project. It has paired setup and get methods for
 * each feature, events around configuration updates, sub-managers for smaller features, and motion
 * axis upkeep. Each setup method takes the same interface type that its getter returns.
 */
using System;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    /// <summary>
    /// The controller settings of a Micro800 project, and the managers of its other features.
    /// </summary>
    public interface IMicro800ConfigurationManager
    {
        /// <summary>
        /// Settable, so the source of the controller catalog data can be replaced after
        /// construction.
        /// </summary>
        IMicro800DataProvider Micro800DataProvider { get; set; }

        void SetupControllerInfo(IControllerGeneralSettings settings);
        IControllerGeneralSettings GetControllerGeneralSettings();

        void SetupControllerUsbSettings(IControllerUsbSettings settings);
        IControllerUsbSettings GetControllerUsbSettings();

        void SetupTcpIp(ITcpIpSettings settings);
        ITcpIpSettings GetTcpIpSettings();

        void SetupEthernet(IEthernetSettings settings);
        IEthernetSettings GetEthernetSettings();

        void SetupStartupBehavior(IStartupSettings settings);
        IStartupSettings GetStartupBehavior();

        /// <summary>
        /// Here the getter comes first and the setup method is named SetupSerialPort. The value is
        /// one of the ISerialCommSettings classes, and its Driver tells which one.
        /// </summary>
        ISerialCommSettings GetSerialCommSettings();
        void SetupSerialPort(ISerialCommSettings settings);

        void SetupLcd(ILcdSettings settings);
        ILcdSettings GetLcdSettings();

        /// <summary>
        /// IRemoteLcdSettings extends ILcdSettings, so remote settings carry every LCD field plus
        /// the boot message, its font size and its display time.
        /// </summary>
        void SetupRemoteLcd(IRemoteLcdSettings settings);
        IRemoteLcdSettings GetRemoteLcdSettings();

        void SetupMemoryCard(IMemoryCardSettings settings);
        IMemoryCardSettings GetMemoryCardSettings();

        /// <summary>
        /// RMCReserveSpace enum values are byte counts. For example, RmcReserveSpaceDefault is 10 *
        /// 1024 = 10240 and Rmc34k is 34 * 1024 = 34816.
        /// </summary>
        IMicro800MemorySettings GetMemorySettings();
        void SetupMemory(IMicro800MemorySettings settings);

        /// <summary>
        /// The two update events are plain EventHandler events. CipObjectUpdated instead carries
        /// CIPObjectChangedEventArgs describing the changed object.
        /// </summary>
        event EventHandler BeforeConfigurationUpdate;
        event EventHandler AfterConfigurationUpdate;
        event EventHandler<CIPObjectChangedEventArgs> CipObjectUpdated;

        /// <summary>
        /// IMemoryConfigurationManager declares no members.
        /// </summary>
        IMemoryConfigurationManager MemoryConfigurationManager { get; }
        IEthernetConfigurationManager EthernetConfigurationManager { get; }
        IHardFaultConfigurationManager HardFaultConfigurationManager { get; }
        IRtcConfigurationManager RtcConfigurationManager { get; }
        IGeneralConfigurationManager GeneralConfigurationManager { get; }

        /// <summary>
        /// An axis is added by name with a 16-bit logical id. Later it is deleted or renamed by
        /// name only.
        /// </summary>
        void AddMotionAxis(String axisName, UInt16 axisLogicalId);
        void DeleteMotionAxis(String axisName);
        void ChangeAxisName(String oldName, String newName);
    }
}
