/*
 * Keeps an in-memory list of CIP configuration objects for a Micro800 controller and translates
 * between those objects and the typed settings (identity, USB, TCP/IP, Ethernet, startup, serial
 * port, LCD, remote LCD, memory card) that callers read and write. Each Get or Setup method takes
 * a shared lock, finds its object in the list by GUID, and either builds a settings object from it
 * or writes fields into it in place; OnCipObjectUpdated marks the manager dirty. Load merges
 * objects read from a file into the list, SetObjects replaces the list outright, and Save writes
 * it back out and clears the dirty flag. Memory sizes and motion axes are kept in the CAM project
 * from the data provider instead, and that project is saved after each change. Feature
 * sub-managers are built lazily from a factory and handed the same list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using ISaGRAF.ISaGRAF5.DeviceManagement;
using SELDALOR.AutomationInterface.Logger;
using SELDALOR.AutomationInterface.Micro800.Catalog;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Factory;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Memory;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Startup;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.USB;
using SELDALOR.AutomationInterface.Micro800.Properties;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Micro800.Types.Exceptions;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Motion;
using SELDALOR.Micro800Validator;
using SELDALOR.Micro800Validator.Validator.Motion;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using FenlevioAutomation.ConnectedComponentsWorkbench.Utilities;
using Micro800DeviceDetailsMetadata = FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Micro800BaudRate = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.BaudRate;
using Micro800ConfigurationSettingsStopBits = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.StopBits;
using Micro800Parity = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.Parity;
using Micro800RmcReserveSpaceSize = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory.RmcReserveSpaceSize;
using SwitchControlline = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.ControlLine;

namespace SELDALOR.AutomationInterface.Micro800.Configuration
{
   /// <summary>
   /// The constructor only stores the provider, so the object list is empty until Load or
   /// SetObjects runs; until then the getters return null or throw, and the setters throw.
   /// </summary>
   public class Micro800ConfigurationManager : IMicro800ConfigurationManager
   {
      private const int MileDexVendorID = 1;
      /// <summary>
      /// Every lookup takes the first object whose GetGuid matches a SuperTDBConstants GUID, so the
      /// order of objects matters if two share a GUID. The Ethernet, hard fault, RTC and general
      /// sub-managers receive this same list instance, so edits they make to its objects are seen
      /// here. Readonly only fixes the reference; Load and SetObjects change its contents.
      /// </summary>
      private readonly List<ICIPConfigObject> container = new List<ICIPConfigObject>();
      /// <summary>
      /// Monitor held by each method that reads or edits the list. It is reentrant on one thread,
      /// so event handlers raised under it may call back into this manager, while other threads
      /// wait until it is released.
      /// </summary>
      private readonly object syncObj = new object();
      /// <summary>
      /// Backing fields for the reader and writer properties; they stay null until Load or Save
      /// first needs them.
      /// </summary>
      private IConfigurationReader reader;
      private IConfigurationWriter writer;
      /// <summary>
      /// Static, so it is shared by all instances and filled on first access through the Logger
      /// property.
      /// </summary>
      private static IAILogger _logger;

      public Micro800ConfigurationManager(IMicro800DataProvider dataProvider)
      {
         IsDirty = false;
         Micro800DataProvider = dataProvider;
      }

      /// <summary>
      /// Creates a CcwConfigurationReader the first time Load asks for one and returns that same
      /// instance on later calls.
      /// </summary>
      private IConfigurationReader ConfigurationReader
      {
         get
         {
            return reader ?? ( reader = new CcwConfigurationReader() );
         }
      }

      /// <summary>
      /// Same lazy pattern for the CcwConfigurationWriter used by Save.
      /// </summary>
      private IConfigurationWriter ConfigurationWriter
      {
         get
         {
            return writer ?? ( writer = new CcwConfigurationWriter() );
         }
      }

      #region IMicro800ConfigurationManager Members
      /// <summary>
      /// Set to true by OnCipObjectUpdated, which several setters and Load call, and set back to
      /// false by Save after it has written the list.
      /// </summary>
      internal bool IsDirty { get; private set; }
      /// <summary>
      /// Queried for controller data (catalog ID, family checks, CCW version, firmware revision) by
      /// most methods, and cast to IAcfCamProjectProvider for CAM project access. The sub-manager
      /// properties pass the current value on each access, so replacing it affects those managers
      /// the next time they are fetched.
      /// </summary>
      public IMicro800DataProvider Micro800DataProvider { get; set; }
      /// <summary>
      /// Set the controller general setting
      /// </summary>
      /// <param name="settings">the general settings</param>
      public void SetupControllerInfo( IControllerGeneralSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", Resources.ControllerGeneralSettingsNullMessage );
         }

         lock ( syncObj )
         {
            // Only the assigned name and description are written; the product name, vendor and
            // revision fields stay as the loaded identity object holds them. A missing identity
            // object raises SystemException, not the CipObjectNotSupportedException that the other
            // setters use.
            var identityObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_Identify ) as
               IdentityObject;
            if ( identityObject != null )
            {
               identityObject.Assigned_Name = settings.ControllerName;
               identityObject.Assigned_Description = settings.Description;
            }
            else
            {
               throw new SystemException( "Failed to find the identity object." );
            }


         }
      }

      /// <summary>
      /// Get the controller general setting
      /// </summary>
      /// <returns>the general settings</returns>
      public IControllerGeneralSettings GetControllerGeneralSettings()
      {
         lock ( syncObj )
         {
            var identityObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_Identify ) as
               IdentityObject;

            // A null result means the identity object is absent. VendorName is "MileDex" only
            // when VendorID equals MileDexVendorID (1); any other ID gives "Unknown".
            // ProjectVersion takes only the major revision.
            return identityObject == null ? null : new ControllerGeneralSettings
                  {
                     ControllerName = identityObject.Assigned_Name,
                     Description = identityObject.Assigned_Description,
                     CatalogId = identityObject.ProductName,
                     VendorName = identityObject.ProductID.VendorID == MileDexVendorID ? "MileDex" : "Unknown",
                     ProjectVersion = identityObject.ProductID.Revision.MajorRev
                  };
         }
      }

      /// <summary>
      /// Set the controller from usb
      /// </summary>
      /// <param name="settings">the usb settings</param>
      public void SetupControllerUsbSettings( IControllerUsbSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings" );
         }

         lock ( syncObj )
         {
            var usbComDriverObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_USB ) as
               USBComDriverObject;

            if ( usbComDriverObject != null )
            {
               // Writes only the enable flag, then raises CipObjectUpdated, which marks the
               // manager dirty before it notifies handlers.
               usbComDriverObject.Status = settings.IsEnabled
                  ? USBComDriverObject.eStatus.Enable
                  : USBComDriverObject.eStatus.Disable;

               OnCipObjectUpdated(
                  new CIPObjectChangedEventArgs( usbComDriverObject, false ) );
            }
            else
            {
               throw new CipObjectNotSupportedException( "USB configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Get the controller usb setting
      /// </summary>
      /// <returns>the usb settings</returns>
      public IControllerUsbSettings GetControllerUsbSettings()
      {
         lock ( syncObj )
         {
            var usbComDriverObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_USB ) as
               USBComDriverObject;

            // Returns null rather than throwing when there is no USB object, and any status other
            // than Enable reads back as disabled.
            return usbComDriverObject == null
                      ? null
                      : new ControllerUsbSettings
                      {
                         IsEnabled = usbComDriverObject.Status == USBComDriverObject.eStatus.Enable
                      };
         }
      }

      /// <summary>
      /// Setup the TCP/IP setting for controller
      /// </summary>
      /// <param name="settings">The TCP/IP settings</param>
      public void SetupTcpIp( ITcpIpSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings" );
         }

         // For static addressing all three strings must parse as IP addresses before anything is
         // changed. With DHCP they are neither checked nor written, so the TCP/IP object keeps
         // whatever static addresses it already held.
         if ( false == settings.EnableDHCP )
         {
            var dummyIpAddress = new IPAddress( 0 );
            if ( !IPAddress.TryParse( settings.IpAddress, out dummyIpAddress ) )
            {
               throw new ArgumentException( "Invalid IP address" );
            }

            if ( !IPAddress.TryParse( settings.SubnetMask, out dummyIpAddress ) )
            {
               throw new ArgumentException( "Invalid subnet mask" );
            }

            if ( !IPAddress.TryParse( settings.GatewayAddress, out dummyIpAddress ) )
            {
               throw new ArgumentException( "Invalid gateway address" );
            }
         }

         // All validation happens before the lock, so a bad value throws without touching the
         // TCP/IP object. The range bounds are inclusive, so a timeout equal to either
         // PPICDConstants limit is accepted.
         if ( settings.IsInactivityTimeoutEnabled &&
              Micro800DataProvider.GetControllerData().CcwVersion > PPICDConstants.R9_MAJORVERSION )
         {
            if ( ( settings.InactivityTimeout < PPICDConstants.MinInactivityTimeout ) ||
                 ( settings.InactivityTimeout > PPICDConstants.MaxInactivityTimeout ) )
            {
               throw new ArgumentOutOfRangeException( "settings",
                                                      String.Format( "Inactivity time out must be in range [{0},{1}].", PPICDConstants.MinInactivityTimeout, PPICDConstants.MaxInactivityTimeout ) );
            }
         }

         lock ( syncObj )
         {
            var tcpIpObject =
               container.FirstOrDefault( obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_TCPIP ) as
               TCPIPObject;

            if ( tcpIpObject != null )
            {
               // StartupConfig and the duplicate-IP detection flag are written in both DHCP and
               // static mode.
               tcpIpObject.ConfControl.StartupConfig = settings.EnableDHCP
                                    ? TCPIPObject.eStartupConfig.Dhcp
                                    : TCPIPObject.eStartupConfig.Static;
               tcpIpObject.SelectACD = settings.DetectDuplicateIp;
               if ( false == settings.EnableDHCP )
               {
                  Int32 ipv4;
                  ipv4 = IPAddress.NetworkToHostOrder( BitConverter.ToInt32( IPAddress.Parse( settings.IpAddress ).GetAddressBytes(), 0 ) );
                  tcpIpObject.InterfaceConfiguration.IPAddress = (UInt32)ipv4;
                  ipv4 = IPAddress.NetworkToHostOrder( BitConverter.ToInt32( IPAddress.Parse( settings.SubnetMask ).GetAddressBytes(), 0 ) );
                  tcpIpObject.InterfaceConfiguration.NetworkMask = (UInt32)ipv4;
                  ipv4 = IPAddress.NetworkToHostOrder( BitConverter.ToInt32( IPAddress.Parse( settings.GatewayAddress ).GetAddressBytes(), 0 ) );
                  tcpIpObject.InterfaceConfiguration.GatewayAddress = (UInt32)ipv4;
               }
               // The timeout fields are written only above the R9 major version, the value only
               // when the timeout is enabled (the range check above runs only then).
               if ( Micro800DataProvider.GetControllerData().CcwVersion > PPICDConstants.R9_MAJORVERSION )
               {
                  tcpIpObject.InactivityTimeoutEnabled = settings.IsInactivityTimeoutEnabled;
                  if ( settings.IsInactivityTimeoutEnabled )
                     tcpIpObject.InactivityTimeout = settings.InactivityTimeout;
               }
               // The event is raised only after every field has been written, so handlers see the
               // complete new configuration.
               OnCipObjectUpdated( new CIPObjectChangedEventArgs( tcpIpObject, false ) );
            }
            else
            {
               throw new CipObjectNotSupportedException( "TCP/IP configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Get the tcp ip settings
      /// </summary>
      /// <returns>The TCP/IP settings</returns>

      public ITcpIpSettings GetTcpIpSettings()
      {
         lock ( syncObj )
         {
            var tcpIpObject =
               container.FirstOrDefault( obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_TCPIP ) as
               TCPIPObject;
            if ( tcpIpObject != null )
            {
               // Returns null when there is no TCP/IP object; otherwise DHCP is reported only for
               // the Dhcp startup config.
               TcpIpSettings retValue = new TcpIpSettings
                                         {
                                            EnableDHCP =
                                               tcpIpObject.ConfControl.StartupConfig == TCPIPObject.eStartupConfig.Dhcp,
                                            DetectDuplicateIp = tcpIpObject.SelectACD
                                         };
               IPAddress tempConvertIpAddress;
               retValue.IpAddress =
                  IPAddress.TryParse( tcpIpObject.InterfaceConfiguration.IPAddress.ToString(), out tempConvertIpAddress )
                     ? tempConvertIpAddress.ToString()
                     : string.Empty;

               retValue.SubnetMask =
                           IPAddress.TryParse( tcpIpObject.InterfaceConfiguration.NetworkMask.ToString(), out tempConvertIpAddress )
                              ? tempConvertIpAddress.ToString()
                              : string.Empty;

               retValue.GatewayAddress =
                           IPAddress.TryParse( tcpIpObject.InterfaceConfiguration.GatewayAddress.ToString(), out tempConvertIpAddress )
                              ? tempConvertIpAddress.ToString()
                              : string.Empty;
               
               // At R9 or below, the timeout fields keep the TcpIpSettings defaults and are not
               // read from the object.
               if ( Micro800DataProvider.GetControllerData().CcwVersion > PPICDConstants.R9_MAJORVERSION )
               {
                  retValue.IsInactivityTimeoutEnabled = tcpIpObject.InactivityTimeoutEnabled;
                  retValue.InactivityTimeout = tcpIpObject.InactivityTimeout;
               }

               return retValue;
            }

            return null;
         }
      }

      /// <summary>
      /// Setup ethernet setting for controller
      /// </summary>
      /// <param name="settings">Ethernet settings</param>
      public void SetupEthernet( IEthernetSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings" );
         }

         lock ( syncObj )
         {
            var ethernetLinkObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_EthernetLink ) as
               EthernetLinkObject;
            if ( ethernetLinkObject != null )
            {
               // AdminState and the auto-negotiate bit are written on every call. Forced speed and
               // duplex are written only when auto-negotiation is off, so turning it on leaves the
               // last forced values in the object.
               ethernetLinkObject.AdminState = settings.EnablePort
                                                  ? EthernetLinkObject.eAdminState.Enable
                                                  : EthernetLinkObject.eAdminState.Disable;

               ethernetLinkObject.InterfaceControl.ControlBits.Autonegotiate = settings.AutoNegotiateSpeedAndMode;
               if ( !settings.AutoNegotiateSpeedAndMode )
               {
                  // B100 and B10 map to their object speeds, and any other InterfaceSpeed stores
                  // the default eInfSpeed value. Any duplex other than HalfDuplex is stored as
                  // Full.
                  ethernetLinkObject.InterfaceControl.ForcedInfSpeed = ( settings.Speed == InterfaceSpeed.B100 )
                                                                  ? EthernetLinkObject.eInfSpeed.Speed100
                                                                  : ( settings.Speed == InterfaceSpeed.B10 )
                                                                       ? EthernetLinkObject.eInfSpeed.Speed10
                                                                          : default( EthernetLinkObject.eInfSpeed );
                  ethernetLinkObject.InterfaceControl.ControlBits.ForcedDuplexMode = ( settings.DuplexMode ==
                                                                                       DuplexMode.HalfDuplex )
                                                                                         ? EthernetLinkObject.eDuplexMode
                                                                                            .Half
                                                                                         : EthernetLinkObject.eDuplexMode
                                                                                            .Full;
               }

               OnCipObjectUpdated(
                  new CIPObjectChangedEventArgs( ethernetLinkObject, false ) );
            }
            else
            {
               throw new CipObjectNotSupportedException( "Ethernet configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
     /// Get ethernet settings
     /// </summary>
     /// <returns>Ethernet settings</returns>
      public IEthernetSettings GetEthernetSettings()
      {
         lock ( syncObj )
         {
            var ethernetLinkObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_EthernetLink ) as
               EthernetLinkObject;

            // Forced speed and duplex are reported even when auto-negotiation is on, so they show
            // the values last forced. A speed other than 100 or 10 comes back as the default
            // InterfaceSpeed, and any duplex other than Half comes back as FullDuplex.
            return ethernetLinkObject == null ? null : new EthernetSettings
                  {
                     EnablePort = ethernetLinkObject.AdminState == EthernetLinkObject.eAdminState.Enable,
                     AutoNegotiateSpeedAndMode = ethernetLinkObject.InterfaceControl.ControlBits.Autonegotiate,
                     DuplexMode = ethernetLinkObject.InterfaceControl.ControlBits.ForcedDuplexMode ==
                                  EthernetLinkObject.eDuplexMode.Half
                                     ? DuplexMode.HalfDuplex
                                     : DuplexMode.FullDuplex,
                     Speed = ethernetLinkObject.InterfaceControl.ForcedInfSpeed ==
                             EthernetLinkObject.eInfSpeed.Speed100
                                ? InterfaceSpeed.B100
                                : ethernetLinkObject.InterfaceControl.ForcedInfSpeed ==
                                  EthernetLinkObject.eInfSpeed.Speed10
                                     ? InterfaceSpeed.B10
                                     : default( InterfaceSpeed )
                  };
         }
      }



      /// <summary>
      /// Setup controller startup setting
      /// </summary>
      /// <param name="settings">Startup <see cref="IStartupSettings"/></param>
      public void SetupStartupBehavior( IStartupSettings settings )
      {
         lock ( syncObj )
         {
            var sysStatusobj =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as
               SystemStatus;
            if ( sysStatusobj != null )
            {
               // Convert.ToByte maps true to 1 and false to 0, which matches the 0x01 test in
               // GetStartupBehavior. Both power-up flags live in the system status object, which
               // also holds the memory-module load flags used by the LCD and memory card settings.
               sysStatusobj.RunOnPowerUp = Convert.ToByte( settings.RemoteRun );
               sysStatusobj.OverrideFaultOnPowerUp = Convert.ToByte( settings.ClearFault );

               OnCipObjectUpdated( new CIPObjectChangedEventArgs( sysStatusobj, false ) );
            }
            else
            {
               throw new CipObjectNotSupportedException( "Startup Cip Object  is not found." );
            }
         }
      }

      /// <summary>
      /// Gets controller startup setting
      /// </summary>
      /// <returns>Startup <see cref="IStartupSettings"/></returns>
      public IStartupSettings GetStartupBehavior()
      {
         // The result object is created before the lock. A missing status object throws here,
         // whereas most other getters return null.
         StartupSettings startup = new StartupSettings();

         lock ( syncObj )
         {
            var sysStatusobj =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as
               SystemStatus;
            if ( sysStatusobj == null )
            {
               throw new CipObjectNotSupportedException( "The system status object is not found." );
            }

            // Only exactly 0x01 reads as true; any other byte, for example 0x02, reads as false.
            startup.RemoteRun = ( sysStatusobj.RunOnPowerUp == 0x01 );
            startup.ClearFault = ( sysStatusobj.OverrideFaultOnPowerUp == 0x01 );

            return startup;

         }

      }
      /// <summary>
      /// Gets the serial communication settings.
      /// </summary>
      public ISerialCommSettings GetSerialCommSettings()
      {
         lock ( syncObj )
         {
            var serialLinkObject =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_SerialPort ) as
               SerialPortObject;
            if ( null == serialLinkObject )
            {
               return null;
            }
            // The port's active driver decides which settings type is returned and which driver
            // object is looked up; the other drivers' objects are not read. NoProtocol returns an
            // empty ShutDownSerialCommSettings without reading baud rate or parity, and an
            // unrecognised driver value returns null.
            switch ( serialLinkObject.ComDriver )
            {
               case SerialPortObject.eComDriver.NoProtocol:
                  return new ShutDownSerialCommSettings();
               case SerialPortObject.eComDriver.Ascii:
                  var asciiDriverObj =
                     container.FirstOrDefault(
                        obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_ASCII ) as ASCIIComDriverObject;
                  // Each Get helper returns null when the object for the active driver is missing,
                  // so a port set to ASCII with no ASCII object in the list yields null.
                  return GetAsciiSerialComSettings( serialLinkObject, asciiDriverObj );
               case SerialPortObject.eComDriver.Df1:
                  var df1Objmsg =
                     container.FirstOrDefault(
                        obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_DF1 ) as
                     DF1ComDriverObject;
                  return GetDF1SerialComSettings( serialLinkObject, df1Objmsg );
               case SerialPortObject.eComDriver.Modbus:
                  var modbusObj =
                     container.FirstOrDefault(
                        obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_Modbus ) as
                     ModbusSerialLinkObject;
                  return GetModbusRtuSerialComSettings( serialLinkObject, modbusObj );
               default:
                  return null;
            }
         }
      }

      /// <summary>
      /// Setup Serial port setting for controller
      /// </summary>
      /// <param name="settings">Serial port settings</param>
      public void SetupSerialPort( ISerialCommSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", "Serial Communication settings cannot be null." );
         }

         // Dispatch is on Driver, and the settings are then cast with as to the class for that
         // driver, so the concrete type is expected to match the Driver value. NoProtocol changes
         // only the port's active driver and leaves the baud rate and the driver objects as they
         // were.
         switch ( settings.Driver )
         {
            case SerialCommDriver.NoProtocol:
               ShutdownSerialPort();
               break;
            case SerialCommDriver.Ascii:
               SetupAsciiSerialPort( settings as AsciiSerialCommSettings );
               break;
            case SerialCommDriver.Df1:
               SetupDf1SerialPort( settings as Df1SerialCommSettings );
               break;
            case SerialCommDriver.Modbus:
               SetupModbusRtuSerialPort( settings as ModBusRtuSerialCommSettings );
               break;
            default:
               throw new ArgumentException( "Unknown serial port driver" );
         }
      }

      /// <summary>
      /// Setup LCD setting for controller
      /// </summary>
      /// <param name="settings">LCD settings</param>
      public void SetupLcd( ILcdSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", "LCD settings cannot be null." );
         }

         lock ( syncObj )
         {
            var lcdObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_LCDOBJ ) as
               LCDObject;

            if ( lcdObject != null )
            {
               // LCDPresent is written on every call. The backlight, contrast, push button and
               // load operation are written only when it is true, so disabling the LCD leaves the
               // earlier values in the object.
               lcdObject.LCDPresent = settings.EnableConfiguration;
               if ( lcdObject.LCDPresent )
               {
                  lcdObject.BKTM = settings.BacklightTime;
                  // The caller's contrast is a percentage, which LcdContrastHelper converts into
                  // the object's range; GetLcdSettings converts the stored value back to a
                  // percentage.
                  lcdObject.CNST = LcdContrastHelper.ComputeContrastIntoActualRange( settings.LcdContrast );
                  lcdObject.PButtonActive = ( ushort )( settings.EnablePushButton ? 1 : 0 );
                  SetLcdBackLightMode( lcdObject, settings.BacklightMode );

                  // The load operation goes into the system status object that SetupMemoryCard
                  // also writes, so whichever of the two runs last decides it. If that object is
                  // absent, the operation is skipped without an error.
                  var sysStatusobj =
                     container.FirstOrDefault(
                        obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as
                     SystemStatus;
                  if ( sysStatusobj != null )
                  {
                     SetLoadMemoryModuleOperation( sysStatusobj, settings.Operation );
                  }
               }
            }
            else
            {
               Logger.Debug( "Failed to find LCD Object" );
               throw new CipObjectNotSupportedException( "LCD configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Get LCD settings for controller
      /// </summary>
      /// <returns>LCD settings</returns>
      public ILcdSettings GetLcdSettings()
      {
         lock ( syncObj )
         {
            var lcdObject =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_LCDOBJ ) as
               LCDObject;
            var sysStatusobj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as
               SystemStatus;

            // Both the LCD and system status objects are needed, because the load operation is
            // read from the system status object; if either one is missing, the whole result is
            // null.
            if ( null == lcdObject || null == sysStatusobj )
            {
               return null;
            }

            // Contrast is converted back to a percentage, the push button counts as enabled only
            // when PButtonActive is exactly 1, and the backlight mode is decoded from the two
            // control flags.
            return new LcdSettings
                     {
                        EnableConfiguration = lcdObject.LCDPresent,
                        BacklightTime = lcdObject.BKTM,
                        LcdContrast = LcdContrastHelper.ComputeContrastIntoPercentage( lcdObject.CNST ),
                        EnablePushButton = lcdObject.PButtonActive == 1,
                        BacklightMode = GetLcdBackLightMode( lcdObject ),
                        Operation = GetLoadMemoryModuleOperation( sysStatusobj )
                     };
         }
      }

      /// <summary>
      /// Setup Remote LCD setting for controller
      /// </summary>
      /// <param name="settings">Remote LCD settings</param>
      public void SetupRemoteLcd( IRemoteLcdSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", "Remote LCD settings cannot be null." );
         }

         lock ( syncObj )
         {
            var remoteLcdConfig =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_RemoteLCDConfig ) as
               RemoteLCDConfig;
            var remoteLcdBootConfig =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_RemoteLCDBootConfig ) as
               RemoteLCDBootMessageConfig;
            // Nothing is written unless both remote LCD objects exist. When configuration is
            // disabled, only UserConfigured changes, and the backlight, contrast and boot message
            // values stay in place.
            if ( remoteLcdConfig != null && remoteLcdBootConfig != null )
            {
               remoteLcdConfig.UserConfigured = settings.EnableConfiguration;
               if ( remoteLcdConfig.UserConfigured )
               {
                  remoteLcdConfig.BacklightTime = settings.BacklightTime;
                  // Unlike the local LCD, the contrast is copied as given, with no
                  // LcdContrastHelper conversion.
                  remoteLcdConfig.LCDContrast = settings.LcdContrast;
                  remoteLcdConfig.P_Button = ( ushort )( settings.EnablePushButton ? 1 : 0 );
                  SetRemoteLcdBackLightMode( remoteLcdConfig, settings.BacklightMode );

                  remoteLcdBootConfig.BootMessage = settings.BootUpMessage;
                  // FontSize is stored as the numeric value of its enum, and GetRemoteLcdSettings
                  // casts the stored number back to BootUpMessageFontSize.
                  remoteLcdBootConfig.CBMFont = ( ushort )settings.FontSize;
                  remoteLcdBootConfig.CBM_Time = settings.BootMessageDisplayTime;
               }
            }
            else
            {
               throw new CipObjectNotSupportedException( "Remote LCD configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Get Remote LCD settings for controller
      /// </summary>
      /// <returns>Remote LCD settings</returns>
      public IRemoteLcdSettings GetRemoteLcdSettings()
      {
         lock ( syncObj )
         {
            var remoteLcdConfig =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_RemoteLCDConfig ) as
               RemoteLCDConfig;
            var remoteLcdBootConfig =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_RemoteLCDBootConfig ) as
               RemoteLCDBootMessageConfig;


            if ( null == remoteLcdConfig || null == remoteLcdBootConfig )
            {
               return null;
            }

            // Contrast is returned raw, as it was stored, and the push button counts as enabled
            // only when P_Button is exactly 1.
            return new RemoteLcdSettings
                     {
                        EnableConfiguration = remoteLcdConfig.UserConfigured,
                        BacklightTime = remoteLcdConfig.BacklightTime,
                        LcdContrast = remoteLcdConfig.LCDContrast,
                        EnablePushButton = remoteLcdConfig.P_Button == 1,
                        BacklightMode = GetRemoteLcdBackLightMode( remoteLcdConfig ),
                        BootUpMessage = remoteLcdBootConfig.BootMessage,
                        FontSize = ( BootUpMessageFontSize )remoteLcdBootConfig.CBMFont,
                        BootMessageDisplayTime = remoteLcdBootConfig.CBM_Time
                     };

         }
      }

      /// <summary>
      /// Sets memory card settings
      /// </summary>
      /// <param name="settings">Memory card settings</param>
      public void SetupMemoryCard( IMemoryCardSettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", "Memory card settings cannot be null." );
         }

         lock ( syncObj )
         {
            var sysStatusobj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as
               SystemStatus;
            if ( null != sysStatusobj )
            {
               // IncludeLogicalValue is written only when IsIncludeLogicalValueSupported allows
               // it. Otherwise the object keeps its old value and the caller's setting is not
               // applied.
               if ( IsIncludeLogicalValueSupported() )
               {
                  sysStatusobj.MMLoadLogicalValue = settings.IncludeLogicalValue;
               }
               // The object stores the opposite flag, so OverwriteEthernetSettings true is stored
               // as IgnoreEthernetSettings false.
               sysStatusobj.IgnoreEthernetSettings = !settings.OverwriteEthernetSettings;
               // Writes the same two load flags that SetupLcd writes.
               SetLoadMemoryModuleOperation( sysStatusobj, settings.LoadMemoryOperation );
            }
            else
            {
               throw new CipObjectNotSupportedException( "Memory card configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }

         }
      }

      /// <summary>
      /// Gets memory card setting
      /// </summary>
      /// <returns>Memory card settings</returns>
      public IMemoryCardSettings GetMemoryCardSettings()
      {
         var controllerData = Micro800DataProvider.GetControllerData();

         if ( controllerData.IsSimulator() )
         {
            //since the simulator doesn't support memory card, always return null if it's in simulator mode
            return null;
         }

         lock ( syncObj )
         {
            var sysStatusobj =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_StatusFile ) as SystemStatus;
            if ( null == sysStatusobj )
            {
               return null;
            }

            // IncludeLogicalValue is read back whether or not the controller supports it, so on
            // unsupported controllers it shows whatever the object already held.
            return new MemoryCardSettings
                     {
                        IncludeLogicalValue = sysStatusobj.MMLoadLogicalValue,
                        OverwriteEthernetSettings = !sysStatusobj.IgnoreEthernetSettings,
                        LoadMemoryOperation = GetLoadMemoryModuleOperation( sysStatusobj ),
                     };
         }
      }

      public IMicro800MemorySettings GetMemorySettings()
      {
         // Memory sizes are read from the CAM project's first configuration and first resource,
         // not from the object list, so no lock is taken. GetAcfCamProject throws
         // InvalidOperationException when the provider cannot supply a project.
         IAcfCamProject acfCamProject = GetAcfCamProject();
         IIsa5Library lib = acfCamProject as IIsa5Library;
         IIsa5Configuration config = lib.Configurations.FirstOrDefault() as IIsa5Configuration;

         IIsa5Target target = Micro800Utility.GetMicro800Target( config );
         MemorySettings settings = new MemorySettings();
         // The target's SM value is narrowed to 16 bits by the cast. The RMC reserve starts at its
         // default and stays there for a Micro810.
         settings.TempVariableSize = ( UInt16 )target.SM;
         settings.RMCReserveSpace = Micro800RmcReserveSpaceSize.RmcReserveSpaceDefault;
         var controllerData = Micro800DataProvider.GetControllerData();
         if ( controllerData.IsMicro810() == false )
         {
            IIsa5Resource resource = lib.Configurations[ 0 ].Resources[ 0 ] as IIsa5Resource;
            UInt32 tempMemory = ( UInt32 )resource.OnlineMemoryVariable;
            Micro800RmcReserveSpaceSize size = Micro800RmcReserveSpaceSize.RmcReserveSpaceDefault;
            // The stored number is always a decimal string, so for values that fit the enum's
            // underlying type, Enum.TryParse returns the enum value with that number whether or
            // not the enum names a member for it.
            if ( Enum.TryParse( tempMemory.ToString(), out size ) )
            {
               settings.RMCReserveSpace = size;
            }
         }
         return settings;
      }

      public void SetupMemory( IMicro800MemorySettings settings )
      {
         if ( settings == null )
         {
            throw new ArgumentNullException( "settings", "Memory settings cannot be null." );
         }

         IAcfCamProject acfCamProject = GetAcfCamProject();
         IIsa5Library lib = acfCamProject as IIsa5Library;
         IIsa5Configuration config = lib.Configurations.FirstOrDefault() as IIsa5Configuration;

         IIsa5Target target = Micro800Utility.GetMicro800Target( config );
         // SM is assigned before the RMC check, so if Rmc34k is rejected below, the new SM remains
         // in the in-memory project but SaveDoc is not reached.
         target.SM = ( Int32 )settings.TempVariableSize;
         var controllerData = Micro800DataProvider.GetControllerData();
         if ( controllerData.IsMicro810() == false )
         {

            IIsa5Resource resource = lib.Configurations[ 0 ].Resources[ 0 ] as IIsa5Resource;
            // Rmc34k is accepted only on a Micro870; the other reserve sizes pass for any
            // non-Micro810 controller, and on a Micro810 RMCReserveSpace is ignored.
            if ( settings.RMCReserveSpace == Micro800RmcReserveSpaceSize.Rmc34k &&
                 false == controllerData.IsMicro870() )
            {
               throw new ArgumentOutOfRangeException( String.Format( "The reserved RMC size {0} cannot be supported by controller {1}", ( Int32 )settings.RMCReserveSpace, controllerData.CatalogId ) );
            }
            resource.OnlineMemoryVariable = ( Int32 )settings.RMCReserveSpace;

         }
         // Saves the project document so the change is kept; for a Micro810 this runs after only
         // SM has been set.
         SaveDoc();
      }

      /// <summary>
      /// Raised before the configuration objects are replaced.
      /// </summary>
      public event EventHandler BeforeConfigurationUpdate;

      /// <summary>
      /// Raised after the configuration objects are replaced.
      /// </summary>
      public event EventHandler AfterConfigurationUpdate;

      /// <summary>
      /// Define a CIPObjectUpdatedHandle event.
      /// </summary>
      public event EventHandler<CIPObjectChangedEventArgs> CipObjectUpdated;

      #endregion

      /// <summary>
      /// The provider must also implement IAcfCamProjectProvider. A failed cast and a null project
      /// both throw InvalidOperationException, which the memory, motion, SaveDoc and
      /// general-manager paths pass on to their callers.
      /// </summary>
      private IAcfCamProject GetAcfCamProject()
      {
         var engine = Micro800DataProvider as IAcfCamProjectProvider;
         if ( engine == null )
         {
            throw new InvalidOperationException( "Failed to get CAM provider" );
         }

         var acfCamProject = engine.GetCamProject();

         if ( acfCamProject == null )
         {
            throw new InvalidOperationException( "Failed to get CAM project" );
         }
         return acfCamProject;
      }
      /// <summary>
      /// Reads CIP objects from the file and merges them into the list under the lock, raising
      /// BeforeConfigurationUpdate first and AfterConfigurationUpdate last; a null or empty read
      /// returns early with neither event raised. Objects rejected by IsSupportedCipObject, and
      /// Modbus map, recipe and data log objects, are skipped, so the list keeps its current
      /// versions of those.
      /// </summary>
      internal void Load( string filePath, string userName )
      {
         if ( null == ConfigurationReader )
         {
            return;
         }

         IEnumerable<ICIPConfigObject> tempCipObjects = ConfigurationReader.Read( filePath, userName );

         if ( null == tempCipObjects || !tempCipObjects.Any() )
         {
            return;
         }

         lock ( syncObj )
         {
            OnBeforeConfigurationUpdate( EventArgs.Empty );

            foreach ( ICIPConfigObject tempCipNewObject in tempCipObjects )
            {
               if ( IsSupportedCipObject( tempCipNewObject ) )
               {
                  Guid objId = tempCipNewObject.GetGuid();

                  // Modbus map, Recipes, Data log should not be overwritten by the XML file when import settings.
                  if ( objId == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_MODBUSMAP ||
                      objId == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_RecipeConfig ||
                      objId == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_DatalogConfig )
                  {
                     continue;
                  }

                  // When Replace returns true, CipObjectUpdated is raised and the manager is
                  // marked dirty. When it returns false, the object goes through ReplaceOrAdd with
                  // no event, so IsDirty stays as it was.
                  bool shouldReplace = container.Replace( cfgObject => cfgObject.Matches( tempCipNewObject ),
                                                          tempCipNewObject );
                  ( tempCipNewObject as CIPObject ).ControllerData = Micro800DataProvider.GetControllerData();
                  if ( shouldReplace )
                  {
                     OnCipObjectUpdated( new CIPObjectChangedEventArgs( tempCipNewObject, false ) );
                  }
                  // For Modbus map, New widgets should not be added if don't find the old widget.
                  else if ( tempCipNewObject.GetGuid() != Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_MODBUSMAP )
                  {
                     container.ReplaceOrAdd( cfgObject => cfgObject.Matches( tempCipNewObject ),
                                             tempCipNewObject );
                  }
               }
            }
            OnAfterConfigurationUpdate( EventArgs.Empty );
         }
      }

      /// <summary>
      /// Writes only when the controller data is a Micro800Data, because DefaultAssignedName comes
      /// from that type. Otherwise it returns without writing, and IsDirty stays as it was.
      /// </summary>
      internal void Save( string fileName )
      {
         lock ( syncObj )
         {
            IMicro800Data controllerData = Micro800DataProvider.GetControllerData();
            var micro800Catalog = controllerData as Micro800Data;

            if ( null == micro800Catalog )
            {
               return;
            }
            // The firmware revision becomes a two-part string through ToString(2) and is wrapped
            // as a MajorMinorRevision. The whole list is written, including Modbus map, recipe and
            // data log objects that Load never overwrites.
            ConfigurationWriter.Write( fileName, micro800Catalog.DefaultAssignedName, controllerData.CatalogId,
                                       new MajorMinorRevision( controllerData.FirmwareOSRevision.ToString( 2 ) ),
                                       container );
            IsDirty = false;
         }
      }

      /// <summary>
      /// Replaces the entire list inside the same before and after events as Load. It does not
      /// raise CipObjectUpdated, change IsDirty, apply the IsSupportedCipObject filter or attach
      /// ControllerData to the objects, all of which Load does.
      /// </summary>
      internal void SetObjects( IEnumerable<ICIPConfigObject> objects )
      {
         lock ( syncObj )
         {
            OnBeforeConfigurationUpdate( EventArgs.Empty );

            container.Clear();
            container.AddRange( objects );

            OnAfterConfigurationUpdate( EventArgs.Empty );
         }
      }

      /// <summary>
      /// Hides the property from the debugger's variable views, so inspecting a manager in the
      /// debugger does not create the logger.
      /// </summary>
      [DebuggerBrowsable( DebuggerBrowsableState.Never )]
      private static IAILogger Logger
      {
         get
         {
            // GetCurrentMethod here returns this getter, whose declaring type is this class, so
            // the logger is created for Micro800ConfigurationManager.
            return _logger ?? ( _logger = AILogger.GetLogger( MethodBase.GetCurrentMethod().DeclaringType ) );
         }
      }

      /// <summary>
      /// Filters objects during Load. Every object is rejected when the provider has no controller
      /// data, ASCII objects are rejected on a Micro810, and the CIP motion object is kept only
      /// when the controller data is a Micro800Data with motion information. All other GUIDs pass.
      /// </summary>
      private bool IsSupportedCipObject( ICIPConfigObject obj )
      {
         var controllerData = Micro800DataProvider.GetControllerData();
         if ( null == controllerData )
         {
            return false;
         }

         Guid objId = obj.GetGuid();

         if ( ( objId == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_ASCII ) &&
              ( controllerData.IsMicro810() ) )
         {
            return false;
         }

         if ( objId == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPMotion )
         {
            var controlData = controllerData as Micro800Data;
            if ( null == controlData )
            {
               return false;
            }

            if ( null == controlData.Motion )
            {
               return false;
            }
         }
         return true;
      }

      private void OnCipObjectUpdated( CIPObjectChangedEventArgs e )
      {
         // IsDirty is set before handlers run, so a handler already sees the manager as dirty.
         IsDirty = true;

         if ( CipObjectUpdated != null )
         {
            CipObjectUpdated( this, e );
         }
      }

      /// <summary>
      /// Raised only by Load and SetObjects, while the lock is held, so handlers on other threads
      /// that call into this manager wait until the update finishes.
      /// </summary>
      private void OnBeforeConfigurationUpdate( EventArgs e )
      {
         if ( BeforeConfigurationUpdate != null )
         {
            BeforeConfigurationUpdate( this, e );
         }
      }

      private void OnAfterConfigurationUpdate( EventArgs e )
      {
         if ( AfterConfigurationUpdate != null )
         {
            AfterConfigurationUpdate( this, e );
         }
      }

      #region SerialLink
      /// <summary>
      /// Needs both the serial port object and the Modbus object. It switches the port's active
      /// driver to Modbus, writes baud rate, parity and stop bits to the port, and writes the
      /// remaining values to the Modbus object; data bits, control line and RTS delays on the port
      /// are left untouched.
      /// </summary>
      private void SetupModbusRtuSerialPort( ModBusRtuSerialCommSettings commSettings )
      {
         lock ( syncObj )
         {
            var serialLinkObject =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_SerialPort ) as
               SerialPortObject;
            var modbusObjmsg =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_Modbus ) as
               ModbusSerialLinkObject;
            if ( null != serialLinkObject && null != modbusObjmsg )
            {
               serialLinkObject.ComDriver = SerialPortObject.eComDriver.Modbus;
               // The numeric value of the BaudRate enum is stored directly, and the getters cast
               // the stored number back to the enum.
               serialLinkObject.BaudRate = ( uint )commSettings.BaudRate;
               // Odd and Even map across, and any other parity is stored as None.
               serialLinkObject.Parity = commSettings.Parity == Micro800Parity.Odd
                                        ? SerialPortObject.eParity.Odd : commSettings.Parity == Micro800Parity.Even ? SerialPortObject.eParity.Even : SerialPortObject.eParity.None;
               serialLinkObject.StopBits = commSettings.StopBits == Micro800ConfigurationSettingsStopBits.B2
                  ? SerialPortObject.eStopBits.B2
                  : SerialPortObject.eStopBits.B1;
               // Maintainer and Client map across, and anything else becomes Server; reading back
               // uses the same fallback.
               modbusObjmsg.ModbusRole = commSettings.Role == ModbusRole.Maintainer
                  ? ModbusSerialLinkObject.eModbusRole.Maintainer
                  : commSettings.Role == ModbusRole.Client
                     ? ModbusSerialLinkObject.eModbusRole.Client
                     : ModbusSerialLinkObject.eModbusRole.Server;
               modbusObjmsg.Delay.BroadcastPause = commSettings.BroadcastPause;
               modbusObjmsg.Delay.RTSPreDelay = commSettings.RtsPreDelay;
               modbusObjmsg.Delay.RTSPostDelay = commSettings.RtsPostDelay;
               modbusObjmsg.Delay.Gap = commSettings.InterFrameDelay;
               modbusObjmsg.ResponseTimer = commSettings.ResponseTimer;
               modbusObjmsg.UnitAddress = commSettings.UnitAddress;
               // RTU master and slave map to their media values, and any other CommMedia is stored
               // as RS232, which reads back as Rs232.
               modbusObjmsg.Characteristics.Media =
                  commSettings.CommMedia == CommMedia.ModbusRtuMaster ? ModbusSerialLinkObject.eMedia.RTUMaster :
                  commSettings.CommMedia == CommMedia.ModbusRtuSlave ? ModbusSerialLinkObject.eMedia.RTUSlave : ModbusSerialLinkObject.eMedia.RS232;
            }
            else
            {
               throw new CipObjectNotSupportedException( "Modbus RTU serial link configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Mirrors SetupModbusRtuSerialPort field by field. It returns null when either object is
      /// missing, and GetSerialCommSettings passes that null straight to its caller.
      /// </summary>
      private ModBusRtuSerialCommSettings GetModbusRtuSerialComSettings( SerialPortObject serialPortObject, ModbusSerialLinkObject modbusDriverObject )
      {
         if ( null == serialPortObject || null == modbusDriverObject )
         {
            return null;
         }
         ModBusRtuSerialCommSettings modBusRtuSerialComSettings = new ModBusRtuSerialCommSettings();
         modBusRtuSerialComSettings.BaudRate = ( Micro800BaudRate )serialPortObject.BaudRate;
         modBusRtuSerialComSettings.Parity = serialPortObject.Parity == SerialPortObject.eParity.Even
                                     ? Micro800Parity.Even : serialPortObject.Parity == SerialPortObject.eParity.Odd
                                                                ? Micro800Parity.Odd : Micro800Parity.None;
         modBusRtuSerialComSettings.Role = modbusDriverObject.ModbusRole == ModbusSerialLinkObject.eModbusRole.Maintainer ? SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.ModbusRole.Maintainer : modbusDriverObject.ModbusRole == ModbusSerialLinkObject.eModbusRole.Client ? SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.ModbusRole.Client : SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm.ModbusRole.Server;
         modBusRtuSerialComSettings.StopBits = serialPortObject.StopBits == SerialPortObject.eStopBits.B2
                                               ? Micro800ConfigurationSettingsStopBits.B2
                                               : Micro800ConfigurationSettingsStopBits.B1;
         modBusRtuSerialComSettings.BroadcastPause = modbusDriverObject.Delay.BroadcastPause;
         modBusRtuSerialComSettings.InterFrameDelay = modbusDriverObject.Delay.Gap;
         modBusRtuSerialComSettings.ResponseTimer = modbusDriverObject.ResponseTimer;
         modBusRtuSerialComSettings.RtsPreDelay = modbusDriverObject.Delay.RTSPreDelay;
         modBusRtuSerialComSettings.RtsPostDelay = modbusDriverObject.Delay.RTSPostDelay;
         modBusRtuSerialComSettings.UnitAddress = modbusDriverObject.UnitAddress;
         modBusRtuSerialComSettings.CommMedia =
            modbusDriverObject.Characteristics.Media == ModbusSerialLinkObject.eMedia.RTUMaster ? CommMedia.ModbusRtuMaster :
            modbusDriverObject.Characteristics.Media == ModbusSerialLinkObject.eMedia.RTUSlave ? CommMedia.ModbusRtuSlave : CommMedia.Rs232;
         return modBusRtuSerialComSettings;
      }
      private void SetupDf1SerialPort( Df1SerialCommSettings commSettings )
      {
         lock ( syncObj )
         {
            var serialLinkObject =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_SerialPort ) as
               SerialPortObject;
            var df1ObjMsg =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_DF1 ) as
               DF1ComDriverObject;
            // Both objects are found under the lock, and the field writes are left to
            // SetDf1SerialPortValue, which runs while that lock is still held.
            if ( null != serialLinkObject && null != df1ObjMsg )
            {
               SetDf1SerialPortValue( serialLinkObject, df1ObjMsg, commSettings );
            }
            else
            {
               throw new CipObjectNotSupportedException( "DF1 serial link configuration is not support in the controller type: " +
                                                        Micro800DataProvider.GetControllerData().CatalogId );
            }
         }
      }

      /// <summary>
      /// Sets the port's driver to DF1 and writes only baud rate and parity to the port; stop bits,
      /// data bits and control line keep the values the port already held. Error detection is CRC
      /// only for ErrorDetection.Crc, otherwise BCC, and embedded response is enabled only for
      /// EmbeddedResponse.Enable. This method takes no lock of its own.
      /// </summary>
      private void SetDf1SerialPortValue( SerialPortObject serialPortObject, DF1ComDriverObject df1ComDriverObject,
                                         Df1SerialCommSettings commSettings )
      {
         serialPortObject.ComDriver = SerialPortObject.eComDriver.Df1;
         serialPortObject.BaudRate = ( uint )commSettings.BaudRate;
         serialPortObject.Parity = commSettings.Parity == Micro800Parity.Odd
                                     ? SerialPortObject.eParity.Odd : commSettings.Parity == Micro800Parity.Even ? SerialPortObject.eParity.Even : SerialPortObject.eParity.None;

         df1ComDriverObject.StationAddress = commSettings.StationAddress;
         df1ComDriverObject.AckTimeout = commSettings.AckTimeout;
         // NakRetries is stored as the NAK receive limit and EnqRetries as the ENQ transmit limit;
         // GetDF1SerialComSettings maps them back the same way.
         df1ComDriverObject.NakReceiveLimit = commSettings.NakRetries;
         df1ComDriverObject.TransmitRetries = commSettings.TransmitRetries;
         df1ComDriverObject.DF1ENQTransmitLimit = commSettings.EnqRetries;
         df1ComDriverObject.DuplicateDetection = commSettings.DetectDuplication;
         df1ComDriverObject.ErrorDetection = commSettings.ErrorDetection == ErrorDetection.Crc
                                                ? DF1ComDriverObject.eErrorDetection.CRC
                                                : DF1ComDriverObject.eErrorDetection.BCC;
         df1ComDriverObject.EmbeddedResponseEnable =
            commSettings.EmbeddedResponse == EmbeddedResponse.Enable
               ? DF1ComDriverObject.eEmbeddedResponse.Enable
               : DF1ComDriverObject.eEmbeddedResponse.Disable;
      }

      /// <summary>
      /// Returns null when either object is missing. Otherwise it reverses SetDf1SerialPortValue,
      /// reading any error detection other than CRC as Bcc.
      /// </summary>
      private Df1SerialCommSettings GetDF1SerialComSettings( SerialPortObject serialPortObject, DF1ComDriverObject df1ComDriverObject )
      {
         if ( null == serialPortObject || null == df1ComDriverObject )
         {
            return null;
         }

         Df1SerialCommSettings df1ComDriverObjSetting = new Df1SerialCommSettings();

         df1ComDriverObjSetting.BaudRate = ( Micro800BaudRate )serialPortObject.BaudRate;
         df1ComDriverObjSetting.Parity = serialPortObject.Parity == SerialPortObject.eParity.Even
                                     ? Micro800Parity.Even : serialPortObject.Parity == SerialPortObject.eParity.Odd
                                                                ? Micro800Parity.Odd : Micro800Parity.None;
         df1ComDriverObjSetting.StationAddress = df1ComDriverObject.StationAddress;
         df1ComDriverObjSetting.AckTimeout = df1ComDriverObject.AckTimeout;
         df1ComDriverObjSetting.NakRetries = df1ComDriverObject.NakReceiveLimit;
         df1ComDriverObjSetting.TransmitRetries = df1ComDriverObject.TransmitRetries;
         df1ComDriverObjSetting.EnqRetries = df1ComDriverObject.DF1ENQTransmitLimit;
         df1ComDriverObjSetting.DetectDuplication = df1ComDriverObject.DuplicateDetection;
         df1ComDriverObjSetting.ErrorDetection = df1ComDriverObject.ErrorDetection == DF1ComDriverObject.eErrorDetection.CRC
                                                ? ErrorDetection.Crc
                                                : ErrorDetection.Bcc;
         df1ComDriverObjSetting.EmbeddedResponse = df1ComDriverObject.EmbeddedResponseEnable == DF1ComDriverObject.eEmbeddedResponse.Enable
                                                   ? EmbeddedResponse.Enable
                                                   : EmbeddedResponse.Disable;
         return df1ComDriverObjSetting;
      }

      /// <summary>
      /// Of the three driver setups, only this one writes data bits, stop bits, control line and
      /// RTS delays as well as baud rate and parity to the port. The ASCII object receives the
      /// deletion mode, echo, XON/XOFF and the append and termination characters.
      /// </summary>
      private void SetupAsciiSerialPort( AsciiSerialCommSettings commSettings )
      {
         lock ( syncObj )
         {
            var serialLinkObject =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_SerialPort ) as
               SerialPortObject;
            var asciiObjmsg =
               container.FirstOrDefault(
                  objInfo => objInfo.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_ASCII ) as
               ASCIIComDriverObject;
            if ( null != serialLinkObject && null != asciiObjmsg )
            {
               serialLinkObject.ComDriver = SerialPortObject.eComDriver.Ascii;
               serialLinkObject.BaudRate = ( uint )commSettings.BaudRate;
               // The RTS delays are cast to 16 bits. Unless the build enables overflow checking, a
               // value above 65535 wraps, so 70000 is stored as 4464.
               serialLinkObject.RTSSendDelay = ( UInt16 )commSettings.RtsSendDelay;
               serialLinkObject.RTSOffDelay = ( UInt16 )commSettings.RtsOffDelay;
               serialLinkObject.Parity = commSettings.Parity == Micro800Parity.Odd
                                           ? SerialPortObject.eParity.Odd : commSettings.Parity == Micro800Parity.Even ? SerialPortObject.eParity.Even : SerialPortObject.eParity.None;
               // P7 selects 7 data bits and every other value selects 8; B2 selects two stop bits
               // and every other value selects one.
               serialLinkObject.DataBits = commSettings.DataBits == DataBits.P7
                                             ? SerialPortObject.eDataBits.B7
                                             : SerialPortObject.eDataBits.B8;
               serialLinkObject.StopBits = commSettings.StopBits == Micro800ConfigurationSettingsStopBits.B2
                                             ? SerialPortObject.eStopBits.B2
                                             : SerialPortObject.eStopBits.B1;
               // DTR and RTS map across, and any other value stores no control line.
               serialLinkObject.ControlLine = commSettings.ControlLine == SwitchControlline.Dtr
                                                ? SerialPortObject.eControlLine.DTR
                                                : commSettings.ControlLine == SwitchControlline.Rts ? SerialPortObject.eControlLine.RTS : SerialPortObject.eControlLine.None;
               asciiObjmsg.DeletionMode = commSettings.DeletionMode == DeletionMode.Character
                                             ? ASCIIComDriverObject.eDeletionMode.Character
                                             :
                                                commSettings.DeletionMode == DeletionMode.Word
                                                   ? ASCIIComDriverObject.eDeletionMode.Word
                                                   : ASCIIComDriverObject.eDeletionMode.None;
               asciiObjmsg.EchoMode = commSettings.IsEchoMode;
               asciiObjmsg.XONXOFFEnable = commSettings.EnableXonXoff;
               // The append and termination characters come from the settings' own getter methods
               // and are returned through SetAppendChars and SetTerminationChars when read back.
               asciiObjmsg.AppendChars = commSettings.GetAppendChars();
               asciiObjmsg.TermiChars = commSettings.GetTerminationChars();
            }
            else
            {
               throw new CipObjectNotSupportedException( "ASCII serial link configuration is not support in the controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }

         }
      }

      /// <summary>
      /// Returns null if either object is missing. Its fallbacks mirror the setter, so unknown
      /// deletion modes and control lines read as None, and any data bits other than 7 read as P8.
      /// </summary>
      private AsciiSerialCommSettings GetAsciiSerialComSettings( SerialPortObject serialPortObject, ASCIIComDriverObject asciiComDriverObject )
      {
         if ( null == serialPortObject || null == asciiComDriverObject )
         {
            return null;
         }

         AsciiSerialCommSettings asciiComDriverObjSetting = new AsciiSerialCommSettings();

         asciiComDriverObjSetting.BaudRate = ( Micro800BaudRate )serialPortObject.BaudRate;
         asciiComDriverObjSetting.Parity = serialPortObject.Parity == SerialPortObject.eParity.Even
                                     ? Micro800Parity.Even : serialPortObject.Parity == SerialPortObject.eParity.Odd
                                                                ? Micro800Parity.Odd : Micro800Parity.None;
         asciiComDriverObjSetting.DataBits = serialPortObject.DataBits == SerialPortObject.eDataBits.B7
                                            ? DataBits.P7
                                            : DataBits.P8;
         asciiComDriverObjSetting.StopBits = serialPortObject.StopBits == SerialPortObject.eStopBits.B2
                                           ? Micro800ConfigurationSettingsStopBits.B2
                                           : Micro800ConfigurationSettingsStopBits.B1;

         asciiComDriverObjSetting.RtsSendDelay = ( UInt32 )serialPortObject.RTSSendDelay;
         asciiComDriverObjSetting.RtsOffDelay = ( UInt32 )serialPortObject.RTSOffDelay;

         asciiComDriverObjSetting.DeletionMode = asciiComDriverObject.DeletionMode == ASCIIComDriverObject.eDeletionMode.Character
                                                ? DeletionMode.Character
                                                : asciiComDriverObject.DeletionMode == ASCIIComDriverObject.eDeletionMode.Word
                                                   ? DeletionMode.Word
                                                   : DeletionMode.None;
         asciiComDriverObjSetting.IsEchoMode = ( bool )asciiComDriverObject.EchoMode;
         asciiComDriverObjSetting.EnableXonXoff = ( bool )asciiComDriverObject.XONXOFFEnable;
         asciiComDriverObjSetting.ControlLine = serialPortObject.ControlLine == SerialPortObject.eControlLine.RTS
                                                ? SwitchControlline.Rts  : serialPortObject.ControlLine == SerialPortObject.eControlLine.DTR
                                                ? SwitchControlline.Dtr : SwitchControlline.None;
         asciiComDriverObjSetting.SetAppendChars( asciiComDriverObject.AppendChars );
         asciiComDriverObjSetting.SetTerminationChars( asciiComDriverObject.TermiChars );

         return asciiComDriverObjSetting;
      }
      /// <summary>
      /// Changes only the port's active driver to NoProtocol. The port values and the DF1, ASCII
      /// and Modbus objects keep their contents, and GetSerialCommSettings reports
      /// ShutDownSerialCommSettings until another driver is set up.
      /// </summary>
      private void ShutdownSerialPort()
      {
         lock ( syncObj )
         {
            var serialLinkObject = container.FirstOrDefault(
               containerObj =>
               containerObj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_SerialPort ) as SerialPortObject;
            if ( null != serialLinkObject )
            {
               serialLinkObject.ComDriver = SerialPortObject.eComDriver.NoProtocol;
               return;
            }
            throw new CipObjectNotSupportedException( "Serial link configuration is not supported in the controller: " +
                                                                     Micro800DataProvider.GetControllerData().CatalogId );
         }
      }
      #endregion

      #region LCD

      /// <summary>
      /// The two status bytes encode the operation: None stores LoadAlways 1 and MMLoadOnError 0,
      /// LoadAlways stores 0 and 0, and LoadIfError stores 0 and 1. Any other enum value leaves
      /// both bytes unchanged.
      /// </summary>
      private void SetLoadMemoryModuleOperation( SystemStatus sysStatusobj, LoadMemoryOperation operation )
      {
         switch ( operation )
         {
            case LoadMemoryOperation.None:
               sysStatusobj.LoadAlways = 0x01;
               sysStatusobj.MMLoadOnError = 0x00;
               break;
            case LoadMemoryOperation.LoadAlways:
               sysStatusobj.LoadAlways = 0x00;
               sysStatusobj.MMLoadOnError = 0x00;
               break;
            case LoadMemoryOperation.LoadIfError:
               sysStatusobj.LoadAlways = 0x00;
               sysStatusobj.MMLoadOnError = 0x01;
               break;
         }
      }

      /// <summary>
      /// Reverses SetLoadMemoryModuleOperation: 1/0 reads as None and 0/1 as LoadIfError, while
      /// 0/0, 1/1 and a null object all read as LoadAlways.
      /// </summary>
      private LoadMemoryOperation GetLoadMemoryModuleOperation( SystemStatus sysStatusobj )
      {
         if ( null == sysStatusobj )
         {
            return LoadMemoryOperation.LoadAlways;
         }

         if ( sysStatusobj.LoadAlways == 0x01 && sysStatusobj.MMLoadOnError == 0x00 )
         {
            return LoadMemoryOperation.None;
         }

         if ( sysStatusobj.LoadAlways == 0x00 && sysStatusobj.MMLoadOnError == 0x01 )
         {
            return LoadMemoryOperation.LoadIfError;
         }

         return LoadMemoryOperation.LoadAlways;
      }

      /// <summary>
      /// Determines whether the controller and its firmware revision support loading logical values from the memory module.
      /// </summary>
      private bool IsIncludeLogicalValueSupported()
      {
         var controllerData = Micro800DataProvider.GetControllerData();
         // A Micro810 never supports the option, whatever its firmware.
         if ( controllerData.IsMicro810() )
         {
            return false;
         }
         // The revision is reduced to a two-part string before parsing, and only the major part is
         // compared, so any firmware whose major revision is R7_MAJORVERSION or above qualifies,
         // whatever its minor revision.
         var firmwareRevision = new MajorMinorRevision( controllerData.FirmwareOSRevision.ToString( 2 ) );
         if ( firmwareRevision.MajorRev < PPICDConstants.R7_MAJORVERSION )
         {
            return false;
         }
         return true;
      }

      private void SetRemoteLcdBackLightMode( RemoteLCDConfig remoteLcdObject, BacklightMode backlightMode )
      {
         // Replaces only the low three bits of ControlWord with the mode's numeric value and keeps
         // all other bits. For ControlWord 0x00F5 and mode value 2, 0x00F5 & 0xFFF8 gives 0x00F0,
         // and OR with 2 gives 0x00F2; mode values above 7 lose their upper bits to the 0x0007
         // mask.
         ushort modeBits = ( ushort )backlightMode;

         modeBits &= 0x0007;
         remoteLcdObject.ControlWord &= 0xfff8;
         remoteLcdObject.ControlWord |= modeBits;
      }

      private BacklightMode GetRemoteLcdBackLightMode( RemoteLCDConfig remoteLcdObject )
      {
         // Takes the low two bits of ControlWord, so 0x00F2 gives 2. That number is returned as a
         // BacklightMode when the enum has a member with that value, and LcdOffPushOnFirstReady is
         // returned otherwise.
         ushort modeBits = ( ushort )( remoteLcdObject.ControlWord & 0x0003 );

         var backlightModeValues =
             Enum.GetValues( typeof( BacklightMode ) ).Cast<ushort>().OrderBy( x => x );

         if ( backlightModeValues.Contains( modeBits ) )
         {
            return ( BacklightMode )modeBits;
         }

         return BacklightMode.LcdOffPushOnFirstReady;
      }

      /// <summary>
      /// Encodes the mode as two control flags: LcdAlwaysOn sets BACKON and BACKTIME,
      /// LcdOnFirstReady sets BACKON and clears BACKTIME, and LcdOffPushOnFirstReady clears BACKON
      /// and leaves BACKTIME as it was. Any other mode, or a null object, changes nothing.
      /// </summary>
      private void SetLcdBackLightMode( LCDObject lcdObject, BacklightMode backlightMode )
      {
         if ( null == lcdObject )
         {
            return;
         }

         if ( backlightMode == BacklightMode.LcdAlwaysOn )
         {
            lcdObject.Control.BACKON = true;
            lcdObject.Control.BACKTIME = true;
         }
         else if ( backlightMode == BacklightMode.LcdOffPushOnFirstReady )
         {
            lcdObject.Control.BACKON = false;
         }
         else if ( backlightMode == BacklightMode.LcdOnFirstReady )
         {
            lcdObject.Control.BACKON = true;
            lcdObject.Control.BACKTIME = false;
         }
      }

      /// <summary>
      /// Decodes the flags set by SetLcdBackLightMode. BACKON false gives LcdOffPushOnFirstReady
      /// whatever BACKTIME holds, and BACKON true gives LcdAlwaysOn or LcdOnFirstReady depending on
      /// BACKTIME. A null object also reads as LcdOffPushOnFirstReady.
      /// </summary>
      private BacklightMode GetLcdBackLightMode( LCDObject lcdObject )
      {
         if ( null == lcdObject )
         {
            return BacklightMode.LcdOffPushOnFirstReady;
         }

         if ( false == lcdObject.Control.BACKON )
         {
            return BacklightMode.LcdOffPushOnFirstReady;
         }

         if ( lcdObject.Control.BACKON && lcdObject.Control.BACKTIME )
         {
            return BacklightMode.LcdAlwaysOn;
         }

         if ( lcdObject.Control.BACKON && false == lcdObject.Control.BACKTIME )
         {
            return BacklightMode.LcdOnFirstReady;
         }

         return BacklightMode.LcdOffPushOnFirstReady;
      }
      #endregion

      /// <summary>
      /// Created on first use and then reused by all the sub-manager properties below.
      /// </summary>
      private ConfigurationManagerFactory ConfigurationManagerFactory
      {
         get
         {
            if ( configurationManagerFactory == null )
            {
               configurationManagerFactory = new ConfigurationManagerFactory();
            }
            return configurationManagerFactory;
         }
      }

      /// <summary>
      /// Unlike the other sub-manager properties, this one is not given the object list or the data
      /// provider. If the factory result is not a MemoryConfigurationManager, the cast yields null,
      /// which is returned and not cached, so the factory is asked again on the next access.
      /// </summary>
      public IMemoryConfigurationManager MemoryConfigurationManager
      {
         get
         {
            if ( memoryConfigurationManager == null )
            {
               memoryConfigurationManager = ConfigurationManagerFactory.GetConfigManager(
                  Micro800FeatureConstants.MemoryFeatureGuid ) as ConfigurationManager.Memory.MemoryConfigurationManager;
            }
            return memoryConfigurationManager;
         }
      }

      /// <summary>
      /// Throws CipObjectNotSupportedException for the simulator before anything is created.
      /// Otherwise the manager is created once and, on every access, given the current object list
      /// and data provider so that it works on the same objects as this class.
      /// </summary>
      public IEthernetConfigurationManager EthernetConfigurationManager
      {
         get
         {
            var controllerData = Micro800DataProvider.GetControllerData();
            if ( controllerData.IsSimulator() )
            {
               throw new CipObjectNotSupportedException( "Modbus TCP Server configuration manager is not support in the controller type: " + controllerData.CatalogId );
            }

            if ( ethernetConfigurationManager == null )
            {
               ethernetConfigurationManager = ConfigurationManagerFactory.GetConfigManager( Micro800FeatureConstants.EthernetFeatureGuid ) as ConfigurationManager.EthernetConfigurationManager;
            }
            // A factory result of another type becomes null through the as cast and is reported as
            // an ArgumentException.
            if ( ethernetConfigurationManager == null )
            {
               throw new ArgumentException( "Ethernet configuration manager cannot be null." );
            }

            ethernetConfigurationManager.Micro800ConfigContainer = container;
            ethernetConfigurationManager.Micro800DataProvider = Micro800DataProvider;

            return ethernetConfigurationManager;
         }
      }

      /// <summary>
      /// Follows the same pattern as EthernetConfigurationManager, including the simulator check,
      /// with the hard fault feature GUID selecting the manager from the factory.
      /// </summary>
      public IHardFaultConfigurationManager HardFaultConfigurationManager
      {
         get
         {
            var controllerData = Micro800DataProvider.GetControllerData();
            if ( controllerData.IsSimulator() )
            {
               throw new CipObjectNotSupportedException( "Hard Fault configuration manager is not support in the controller type: " + controllerData.CatalogId );
            }

            if ( hardFaultConfigurationManager == null )
            {
               hardFaultConfigurationManager = ConfigurationManagerFactory.GetConfigManager( Micro800FeatureConstants.HardFaultFeatureGuid ) as ConfigurationManager.HardFaultConfigurationManager;
            }
            if ( hardFaultConfigurationManager == null )
            {
               throw new ArgumentException( "Hard Fault configuration manager cannot be null." );
            }

            hardFaultConfigurationManager.Micro800ConfigContainer = container;
            hardFaultConfigurationManager.Micro800DataProvider = Micro800DataProvider;

            return hardFaultConfigurationManager;
         }
      }

      /// <summary>
      /// Has no simulator check; like the others, the manager is created once and rebound to the
      /// list and the provider on every access.
      /// </summary>
      public IRtcConfigurationManager RtcConfigurationManager
      {
         get
         {
            if ( rtcConfigurationManager == null )
            {
               rtcConfigurationManager = ConfigurationManagerFactory.GetConfigManager( Micro800FeatureConstants.RealTimeClockFeatureGuid ) as ConfigurationManager.RtcConfigurationManager;
            }
            if ( rtcConfigurationManager == null )
            {
               throw new ArgumentException( "RTC configuration manager cannot be null." );
            }

             rtcConfigurationManager.Micro800ConfigContainer = container;
             rtcConfigurationManager.Micro800DataProvider = Micro800DataProvider;

            return rtcConfigurationManager;
         }
      }

      /// <summary>
      /// Also receives the CAM project on every access, so reading this property throws
      /// InvalidOperationException whenever the provider cannot supply a project, even after the
      /// manager has been created.
      /// </summary>
      public IGeneralConfigurationManager GeneralConfigurationManager
      {
         get
         {
            if ( generalConfigurationManager == null )
            {
               generalConfigurationManager = ConfigurationManagerFactory.GetConfigManager( Micro800FeatureConstants.GeneralFeatureGuid ) as ConfigurationManager.GeneralConfigurationManager;
            }
            if ( generalConfigurationManager == null )
            {
               throw new ArgumentException( "General configuration manager cannot be null." );
            }

            generalConfigurationManager.Micro800ConfigContainer = container;
            generalConfigurationManager.Micro800DataProvider = Micro800DataProvider;
            generalConfigurationManager.AcfCamProject = GetAcfCamProject();
            return generalConfigurationManager;
         }
      }

        #region Motion Axes Management

      /// <summary>
      /// Created on first use and kept; only ValidateAxisName uses it.
      /// </summary>
      private MotionValidator MotionValidator
      {
         get
         {
            return motionValidator ?? ( motionValidator = new MotionValidator() );
         }
      }

      /// <summary>
      /// Created on first use with the CAM project available at that moment, and that instance is
      /// kept for the life of this manager.
      /// </summary>
      internal MotionVariableManager MotionVariableManager
      {
         get
         {
            if ( _motionVariableManager == null )
            {
               _motionVariableManager = new MotionVariableManager( GetAcfCamProject() );
            }
            return _motionVariableManager;
         }
      }

      /// <summary>
      /// The name format is checked first and then the logical ID against the controller's PTO
      /// count, both before the lock. Uniqueness of the name and of the ID is checked inside the
      /// lock against the motion object's configured axes.
      /// </summary>
      public void AddMotionAxis( String axisName, UInt16 axisLogicalId )
      {
         ValidateAxisName( axisName );

         var controllerData = Micro800DataProvider.GetControllerData();
         ValidateAxisLogicalId( controllerData, axisLogicalId );


         lock ( syncObj )
         {
            var motionObj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPMotion ) as CIPMotion;
            if ( null == motionObj )
            {
               throw new CipObjectNotSupportedException( "Motion is not supported in this controller type: " +
                                                         controllerData.CatalogId );
            }

            if ( motionObj.ConfiguredAxis.Any( a => a.Name == axisName ) )
            {
               throw new ArgumentException( String.Format( "The axis name: {0} is already used", axisName ) );
            }

            if ( motionObj.ConfiguredAxis.Any( a => a.LogicalAxisId == axisLogicalId ) )
            {
               throw new ArgumentException( String.Format( "The axis logical Id: {0} is already used", axisLogicalId ) );
            }

            CIPMotion.Axis newAxis = null;

            // AddAxis, the two variable creations and the project save form one step. If any of
            // them throws, the axis added so far is removed with its variable, and the engine
            // diagnostic variable is removed too when no axes remain, before the same exception is
            // rethrown.
            try
            {
               newAxis = motionObj.AddAxis( axisName, axisLogicalId );
               // The engine diagnostic variable is requested for every new axis; DeleteAxis
               // removes it again once the motion and feedback objects have no axes left.
               MotionVariableManager.CreateMotionEngineDiagVariable();
               // The variable uses the logical ID returned by AddAxis, not the caller's argument.
               MotionVariableManager.CreateAxisVariable( axisName, newAxis.LogicalAxisId );
               SaveDoc();
            }
            catch ( Exception )
            {
               var fbMotionObj =
                  container.FirstOrDefault(
                     obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPFBMotion ) as CIPFBMotion;

               // newAxis is still null if AddAxis itself threw: then there is nothing to remove.
               if ( null != newAxis )
               {
                  DeleteAxis( motionObj, fbMotionObj, newAxis );
               }

               throw;
            }
         }
      }

      /// <summary>
      /// An unknown axis name returns without an error and without saving. A found axis is removed
      /// together with its variable, and then the project is saved.
      /// </summary>
      public void DeleteMotionAxis( String axisName )
      {
         lock ( syncObj )
         {
            var motionObj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPMotion ) as CIPMotion;
            if ( null == motionObj )
            {
               throw new CipObjectNotSupportedException( "Motion is not supported in this controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }

            var axis = motionObj.ConfiguredAxis.Find( a => a.Name == axisName );
            if ( null == axis )
            {
               return;
            }

            // The feedback motion object may be missing; ShouldDeleteMotionEngineDiagVariable then
            // counts it as having no axes.
            var fbMotionObj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPFBMotion ) as CIPFBMotion;

            DeleteAxis( motionObj, fbMotionObj, axis );

            SaveDoc();
         }
      }

      /// <summary>
      /// Only the new name is validated. The axis object is renamed and the project saved only when
      /// the variable rename returns true; on false, the axis keeps its old name, nothing is saved,
      /// and no exception is thrown. An unknown old name also returns without an error.
      /// </summary>
      public void ChangeAxisName( String oldName, String newName )
      {
         ValidateAxisName( newName );

         lock ( syncObj )
         {
            var motionObj =
               container.FirstOrDefault(
                  obj => obj.GetGuid() == Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_CIPMotion ) as CIPMotion;
            if ( null == motionObj )
            {
               throw new CipObjectNotSupportedException( "Motion is not supported in this controller type: " +
                                                         Micro800DataProvider.GetControllerData().CatalogId );
            }

            var axisObj = motionObj.ConfiguredAxis.Find( a => a.Name == oldName );
            if ( null == axisObj )
            {
               return;
            }

            if ( MotionVariableManager.ChangeAxisVariableName( oldName, newName ) )
            {
               axisObj.Name = newName;
               SaveDoc();
            }
         }
      }

      /// <summary>
      /// Saves only when the CAM project is also an IAcfDocument and otherwise does nothing,
      /// although GetAcfCamProject still throws when no project can be obtained.
      /// </summary>
      private void SaveDoc()
      {
         var doc = GetAcfCamProject() as IAcfDocument;
         if ( doc != null )
         {
            doc.Save();
         }
      }

      /// <summary>
      /// Removes the axis from the motion object by logical ID, deletes its variable by name, and
      /// then drops the engine diagnostic variable if no motion or feedback axes remain. It takes
      /// no lock itself; AddMotionAxis and DeleteMotionAxis call it while holding the lock.
      /// </summary>
      private void DeleteAxis( CIPMotion motionObj, CIPFBMotion fbMotionObj, CIPMotion.Axis axis )
      {
         motionObj.RemoveAxis( axis.LogicalAxisId );
         MotionVariableManager.DeleteAxisVariable( axis.Name );

         if ( ShouldDeleteMotionEngineDiagVariable( motionObj, fbMotionObj ) )
         {
            MotionVariableManager.DeleteMotionEngineDiagVariable();
         }
      }

      /// <summary>
      /// The controller data must be a Micro800Data with motion information, and the ID must be
      /// below the number of PTO entries. With two PTOs, the valid IDs are 0 and 1, and the error
      /// message reports the range [0, 1].
      /// </summary>
      private void ValidateAxisLogicalId( IMicro800Data controllerData, ushort axisLogicalId )
      {
         var micro800Data = controllerData as Micro800Data;
         if ( !( controllerData is Micro800Data ) )
         {
            throw new ArgumentException( Resources.Micro800IncorrectDeviceData, "controllerData" );

         }
         MotionTDB motionInfo = micro800Data.Motion;
         if ( null == motionInfo )
         {
            throw new ArgumentException( String.Format( "This controller type {0} does not support motion.", controllerData.CatalogId ) );
         }

         if ( axisLogicalId >= motionInfo.PTOS.Count || axisLogicalId < 0 )
         {
            throw new ArgumentOutOfRangeException( "axisLogicalId",
                                                   String.Format(
                                                      "The logical Id must be in range [0, {0}] of controller type {1}.",
                                                      ( motionInfo.PTOS.Count - 1 ),
                                                      Micro800DataProvider.GetControllerData().CatalogId ) );
         }
      }

      /// <summary>
      /// Adds the configured feedback axes to the motion axes, counting a null object as zero, and
      /// returns true only when the total is 0. For example, one feedback axis and no motion axes
      /// gives 1, so the diagnostic variable is kept.
      /// </summary>
      private Boolean ShouldDeleteMotionEngineDiagVariable( CIPMotion motionObj, CIPFBMotion feedbackMotionObj )
      {
         int count = 0;

         if ( null != feedbackMotionObj )
         {
            count += feedbackMotionObj.ConfiguredFBAxis.Count;
         }

         if ( null != motionObj )
         {
            count += motionObj.ConfiguredAxis.Count;
         }

         return ( count == 0 );
      }

      /// <summary>
      /// Checks emptiness, then length, then allowed characters, and throws ArgumentNullException,
      /// ArgumentOutOfRangeException and ArgumentException in that order. MotionValidator applies
      /// the length rule; the message quotes a 40-character limit.
      /// </summary>
      private void ValidateAxisName( String axisName )
      {
         if ( String.IsNullOrEmpty( axisName ) )
         {
            throw new ArgumentNullException( "Axis name is null or empty." );
         }

         if ( !MotionValidator.ValidateAxisNameLength( axisName ) )
         {
            throw new ArgumentOutOfRangeException( "axisName", "Axis name length exceed 40 characters." );
         }

         if ( !MotionValidator.ValidateAxisNamingRule( axisName ) )
         {
            throw new ArgumentException( "Axis name includes invalid characters." );
         }
      }

      #endregion

      /// <summary>
      /// Backing fields for the lazily created helpers behind the properties above; each stays null
      /// until its property is first read.
      /// </summary>
      private ConfigurationManager.Memory.MemoryConfigurationManager memoryConfigurationManager;
      private EthernetConfigurationManager ethernetConfigurationManager;
      private ConfigurationManagerFactory configurationManagerFactory;
      private HardFaultConfigurationManager hardFaultConfigurationManager;
      private RtcConfigurationManager rtcConfigurationManager;
      private GeneralConfigurationManager generalConfigurationManager;
      private MotionValidator motionValidator;
      private MotionVariableManager _motionVariableManager;
   }
}
