/*
 * Drives the configuration manager of projects made through TestSolution for each controller
 * model. It checks that each kind of setting is written and read back, that it comes back after
 * the project is reopened, that it is refused with CipObjectNotSupportedException where the model
 * lacks its object, and that the update events fire. Each test works on a new TestSolution inside
 * a using block, so the solution is disposed even when an assertion fails. Create makes a project
 * for a catalog number. Reopen opens that project again, so its values must pass through the
 * stored file. Round trips are compared with Describe, which turns every public property into
 * text, so any field that does not come back shows up in the string comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.AutomationInterface.Micro800.Configuration;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.HardFault;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RTC;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Startup;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.USB;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp;
using SELDALOR.AutomationInterface.Micro800.Types.Exceptions;
using SELDALOR.AutomationInterface.Types;
using Xunit;

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// The controller settings of the configuration manager and its Ethernet, hard-fault and RTC
    /// managers, on projects made through the start.
    /// </summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// The three backlight modes, each set on both LCD kinds by the backlight test.
        /// </summary>
        private static readonly BacklightMode[] BacklightModes = { BacklightMode.LcdAlwaysOn, BacklightMode.LcdOnFirstReady, BacklightMode.LcdOffPushOnFirstReady };

        [Fact]
        public void ControllerInfoRoundTripsWithTheIdentityOfTheModel()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro830).ConfigurationManager;

                // Only the name and description are given; the test expects the other general
                // values to come from the model.
                config.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "Press_1", Description = "Line 2 press" });

                var settings = config.GetControllerGeneralSettings();
                Assert.Equal("Press_1", settings.ControllerName);
                Assert.Equal("Line 2 press", settings.Description);
                // The vendor, catalog id and project version are never set by the test, so they
                // must be filled in from the controller model. The version 8 matches the
                // Micro830's firmware major in the catalog tests.
                Assert.Equal("MileDex", settings.VendorName);
                Assert.Equal(Controllers.Micro830, settings.CatalogId);
                Assert.Equal(8, settings.ProjectVersion);
            }
        }

        [Fact]
        public void UsbPortRoundTrips()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850).ConfigurationManager;

                // The port is set off and then on, so a getter that always returns its default
                // cannot pass both checks.
                config.SetupControllerUsbSettings(new ControllerUsbSettings { IsEnabled = false });
                Assert.False(config.GetControllerUsbSettings().IsEnabled);
                config.SetupControllerUsbSettings(new ControllerUsbSettings { IsEnabled = true });
                Assert.True(config.GetControllerUsbSettings().IsEnabled);
            }
        }

        /// <summary>
        /// The addresses are stored as numbers and come back as text, the edges and an address
        /// with the high bit set among them. DHCP keeps the static addresses; the timeout turned
        /// off stays off after reopening and keeps its value.
        /// </summary>
        [Fact]
        public void TcpIpStaticAddressesRoundTripAndDhcpKeepsThem()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850).ConfigurationManager;
                // The loop covers the lowest address, a private one, a common LAN address and the
                // all-ones address.
                foreach (var address in new[] { "0.0.0.0", "10.0.0.1", "192.168.1.10", "255.255.255.255" })
                {
                    // The gateway takes the same value as the address on each pass, so both go
                    // through the same number-to-text path.
                    var settings = new TcpIpSettings { DetectDuplicateIp = true, IpAddress = address, SubnetMask = "255.255.255.0", GatewayAddress = address, IsInactivityTimeoutEnabled = true, InactivityTimeout = 45 };
                    config.SetupTcpIp(settings);
                    Assert.Equal(Describe(settings), Describe(config.GetTcpIpSettings()));
                }

                // With DHCP on, this address text is not rejected. It must also not be stored,
                // because the static address read back below is the last one from the loop.
                config.SetupTcpIp(new TcpIpSettings { EnableDHCP = true, IpAddress = "not an address" });

                // Reopening proves the DHCP state and the kept static values reach the stored
                // file.
                var dhcp = solution.Reopen(Controllers.Micro850).ConfigurationManager.GetTcpIpSettings();
                Assert.True(dhcp.EnableDHCP);
                // The new settings object left DetectDuplicateIp at false, and that value is
                // stored even under DHCP.
                Assert.False(dhcp.DetectDuplicateIp);
                Assert.Equal("255.255.255.255", dhcp.IpAddress);
                Assert.False(dhcp.IsInactivityTimeoutEnabled);
                // The timeout is disabled but keeps 45, the value from the earlier static setups.
                Assert.Equal(45, dhcp.InactivityTimeout);
            }
        }

        [Fact]
        public void EthernetLinkRoundTripsAndAutonegotiationKeepsTheForcedValues()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850).ConfigurationManager;
                // Every field differs from what a fresh EthernetSettings gives back below, so the
                // first round trip cannot pass on defaults.
                var forced = new EthernetSettings { EnablePort = false, AutoNegotiateSpeedAndMode = false, Speed = InterfaceSpeed.B10, DuplexMode = DuplexMode.HalfDuplex };

                config.SetupEthernet(forced);
                Assert.Equal(Describe(forced), Describe(config.GetEthernetSettings()));

                // A fresh settings object turns autonegotiation back on; the forced speed and
                // duplex must survive it.
                config.SetupEthernet(new EthernetSettings());
                var read = config.GetEthernetSettings();
                Assert.True(read.EnablePort);
                Assert.True(read.AutoNegotiateSpeedAndMode);
                // The forced B10 half-duplex values stay stored even though autonegotiation now
                // governs the link.
                Assert.Equal(InterfaceSpeed.B10, read.Speed);
                Assert.Equal(DuplexMode.HalfDuplex, read.DuplexMode);
            }
        }

        [Fact]
        public void StartupBehaviourRoundTrips()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro810).ConfigurationManager;

                // The three combinations include the all-false case, so a flag that fails to clear
                // would show.
                foreach (var settings in new[] { new StartupSettings { RemoteRun = true, ClearFault = true }, new StartupSettings { ClearFault = true }, new StartupSettings() })
                {
                    config.SetupStartupBehavior(settings);
                    Assert.Equal(Describe(settings), Describe(config.GetStartupBehavior()));
                }
            }
        }

        /// <summary>
        /// Each driver comes back after the others were set; the getter follows the active driver.
        /// </summary>
        [Fact]
        public void EachSerialDriverRoundTrips()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro830).ConfigurationManager;
                // The four drivers each carry values that differ from their defaults, so a driver
                // that loses its own values on switching fails the comparison.
                var drivers = new ISerialCommSettings[]
                {
                    Ascii(),
                    new Df1SerialCommSettings { BaudRate = BaudRate.B19200, Parity = Parity.Odd, StationAddress = 7, AckTimeout = 60, NakRetries = 2, TransmitRetries = 4, EnqRetries = 5, DetectDuplication = true, ErrorDetection = ErrorDetection.Crc, EmbeddedResponse = EmbeddedResponse.Enable },
                    new ModBusRtuSerialCommSettings { BaudRate = BaudRate.B57600, Parity = Parity.Even, StopBits = StopBits.B2, Role = ModbusRole.Client, CommMedia = CommMedia.ModbusRtuSlave, UnitAddress = 3, ResponseTimer = 500, BroadcastPause = 6, InterFrameDelay = 7, RtsPreDelay = 8, RtsPostDelay = 9 },
                    new ShutDownSerialCommSettings()
                };

                // Going through the list twice sets each driver again after the three others, so
                // its values must come back from its own stored object.
                foreach (var settings in drivers.Concat(drivers))
                {
                    config.SetupSerialPort(settings);
                    Assert.Equal(Describe(settings), Describe(config.GetSerialCommSettings()));
                }
            }
        }

        [Fact]
        public void LcdRoundTripsAndDisablingKeepsTheLastValues()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro810).ConfigurationManager;
                // A contrast of 50 is a multiple of 5, so it comes back unchanged despite the
                // device-range storage tested below.
                var lcd = new LcdSettings { EnableConfiguration = true, EnablePushButton = true, LcdContrast = 50, BacklightTime = 45, BacklightMode = BacklightMode.LcdAlwaysOn, Operation = LoadMemoryOperation.LoadIfError };

                config.SetupLcd(lcd);
                Assert.Equal(Describe(lcd), Describe(config.GetLcdSettings()));

                // Disabling configuration must leave the stored LCD values untouched. The contrast
                // 0 and Operation None passed here are ignored.
                config.SetupLcd(new LcdSettings { LcdContrast = 0, Operation = LoadMemoryOperation.None });
                // The expected result is the first settings with only the enable flag cleared.
                lcd.EnableConfiguration = false;
                Assert.Equal(Describe(lcd), Describe(config.GetLcdSettings()));
            }
        }

        [Fact]
        public void RemoteLcdRoundTripsWithItsBootMessage()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro820).ConfigurationManager;
                // Every field is set away from its default, including the boot message, its font
                // size and its display time.
                var remote = new RemoteLcdSettings { BacklightTime = 20, LcdContrast = 40, EnablePushButton = true, BacklightMode = BacklightMode.LcdOnFirstReady, BootUpMessage = "LINE 4", FontSize = BootUpMessageFontSize.LargeFontSize, BootMessageDisplayTime = 8 };

                config.SetupRemoteLcd(remote);
                Assert.Equal(Describe(remote), Describe(config.GetRemoteLcdSettings()));

                config.SetupRemoteLcd(new RemoteLcdSettings { EnableConfiguration = false, BootUpMessage = "OTHER" });
                remote.EnableConfiguration = false;
                Assert.Equal(Describe(remote), Describe(config.GetRemoteLcdSettings()));
            }
        }

        /// <summary>
        /// The logical-value flag is kept only from firmware R7 on and never on a Micro810; the
        /// Ethernet flag is stored inverted and comes back either way.
        /// </summary>
        [Theory]
        [InlineData(Controllers.Micro830, true)]
        [InlineData(Controllers.Micro830R6, false)]
        [InlineData(Controllers.Micro810, false)]
        public void MemoryCardRoundTripsWithTheLogicalValueOnlyWhereSupported(string catalogNumber, bool logicalValueKept)
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(catalogNumber).ConfigurationManager;

                // Both flags are set true to show which one the model keeps.
                config.SetupMemoryCard(new MemoryCardSettings { LoadMemoryOperation = LoadMemoryOperation.LoadIfError, IncludeLogicalValue = true, OverwriteEthernetSettings = true });
                var read = config.GetMemoryCardSettings();
                Assert.Equal(LoadMemoryOperation.LoadIfError, read.LoadMemoryOperation);
                // True only for the Micro830 at R8. The R6 Micro830 and the Micro810 drop the flag
                // even though it was set.
                Assert.Equal(logicalValueKept, read.IncludeLogicalValue);
                Assert.True(read.OverwriteEthernetSettings);

                // Setting the flag false checks the inverted storage in the other direction.
                config.SetupMemoryCard(new MemoryCardSettings { OverwriteEthernetSettings = false });
                Assert.False(config.GetMemoryCardSettings().OverwriteEthernetSettings);
            }
        }

        [Fact]
        public void MemoryCardSettingsAreNullOnTheSimulator()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850Simulator).ConfigurationManager;

                // The setup on the simulator does not throw, but the getter gives null rather than
                // settings.
                config.SetupMemoryCard(new MemoryCardSettings());
                Assert.Null(config.GetMemoryCardSettings());
            }
        }

        [Fact]
        public void ModbusTcpServerRoundTripsOnR12Firmware()
        {
            using (var solution = new TestSolution())
            {
                // The Micro850 has R12 firmware, so its Modbus TCP object exists.
                var ethernet = solution.Create(Controllers.Micro850).ConfigurationManager.EthernetConfigurationManager;

                // Both values are set in turn, so a stuck flag fails one of the two checks.
                foreach (var enable in new[] { true, false })
                {
                    ethernet.SetupModbusTcpServerSettings(new ModbusTcpServerSetting { EnableModbusTcpServerPort = enable });
                    Assert.Equal(enable, ethernet.GetModbusTcpServerSettings().EnableModbusTcpServerPort);
                }
            }
        }

        [Fact]
        public void HardFaultRestartRoundTrips()
        {
            using (var solution = new TestSolution())
            {
                var hardFault = solution.Create(Controllers.Micro820).ConfigurationManager.HardFaultConfigurationManager;

                foreach (var restart in new[] { true, false })
                {
                    // Each pass writes the opposite of the previous value.
                    hardFault.SetupHardFaultAutoRestartSetting(new HardFaultSettings { RestartController = restart });
                    Assert.Equal(restart, hardFault.GetHardFaultAutoRestartSetting().RestartController);
                }
            }
        }

        [Fact]
        public void RealTimeClockOptionsRoundTrip()
        {
            using (var solution = new TestSolution())
            {
                var rtc = solution.Create(Controllers.Micro850).ConfigurationManager.RtcConfigurationManager;

                foreach (var value in new[] { true, false })
                {
                    // The two options always get opposite values, so a getter reading the wrong
                    // option fails.
                    rtc.SetupAllowRtcChangedInRunModeSetting(new AllowRtcChangedInRunModeSetting { AllowRtcChangedInRunMode = value });
                    rtc.SetupEnableFirmwareRtcSetting(new EnableFirmwareRtcSetting { EnableFirmwareRtc = !value });
                    Assert.Equal(value, rtc.GetAllowRtcChangedInRunModeSetting().AllowRtcChangedInRunMode);
                    Assert.Equal(!value, rtc.GetEnableFirmwareRtcSetting().EnableFirmwareRtc);
                }
            }
        }

        /// <summary>
        /// Only the setups of USB, TCP/IP, Ethernet and start-up raise the notice, with the object
        /// they changed.
        /// </summary>
        [Fact]
        public void SetupsRaiseCipObjectUpdatedWithTheChangedObject()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850).ConfigurationManager;
                var updated = new List<ICIPConfigObject>();
                // Each CipObject raised is recorded in order.
                config.CipObjectUpdated += (sender, e) => updated.Add(e.CipObject);

                config.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "Press_1" });
                config.SetupSerialPort(new ShutDownSerialCommSettings());
                config.SetupMemoryCard(new MemoryCardSettings());
                config.EthernetConfigurationManager.SetupModbusTcpServerSettings(new ModbusTcpServerSetting());
                // These four setups succeed on the Micro850 but must raise no notice.
                Assert.Empty(updated);

                config.SetupControllerUsbSettings(new ControllerUsbSettings());
                config.SetupTcpIp(new TcpIpSettings { EnableDHCP = true });
                config.SetupEthernet(new EthernetSettings());
                config.SetupStartupBehavior(new StartupSettings());
                // The changed objects are identified by GUID and must appear in the same order as
                // their setups.
                Assert.Equal(new[] { SuperTDBConstants.GUID_USB, SuperTDBConstants.GUID_TCPIP, SuperTDBConstants.GUID_EthernetLink, SuperTDBConstants.GUID_StatusFile }, updated.Select(cipObject => cipObject.GetGuid()));
            }
        }

        /// <summary>
        /// Loading puts the model's default objects in place and then replaces each of them with
        /// the one in the file, telling before and after each change of the objects and of each
        /// object replaced; the file's Modbus map, data log and recipe are not taken.
        /// </summary>
        [Fact]
        public void LoadingRaisesBeforeAndAfterUpdateAndAnUpdateForEachReplacedObject()
        {
            using (var solution = new TestSolution())
            {
                var project = (CcwMicro800Project)solution.Create(Controllers.Micro820);
                var notices = new List<string>();
                project.ConfigurationManager.BeforeConfigurationUpdate += (sender, e) => notices.Add("Before");
                project.ConfigurationManager.AfterConfigurationUpdate += (sender, e) => notices.Add("After");
                project.ConfigurationManager.CipObjectUpdated += (sender, e) => notices.Add("Updated");

                project.LoadConfiguration("Micro820");

                // The three objects the file does not supply are among the defaults but are not
                // replaced. With ten default objects, the expected list is Before, After, Before,
                // seven Updated, After.
                var replaced = new Micro800DefaultConfigurationProvider().GetDefaultConfigObjects(project.GetControllerData()).Count() - 3;
                Assert.Equal(new[] { "Before", "After", "Before" }.Concat(Enumerable.Repeat("Updated", replaced)).Concat(new[] { "After" }), notices);
            }
        }

        /// <summary>
        /// Objects of every shape pass through persist.ccwx: nested holders, enums, byte arrays.
        /// </summary>
        [Fact]
        public void SettingsComeBackAfterSaveAndReopen()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro850).ConfigurationManager;
                // The values differ from the defaults, so the round trip after reopening cannot
                // pass on defaults.
                var tcpIp = new TcpIpSettings { DetectDuplicateIp = true, IpAddress = "192.168.1.10", SubnetMask = "255.255.255.0", GatewayAddress = "192.168.1.1", IsInactivityTimeoutEnabled = true, InactivityTimeout = 45 };
                var ethernet = new EthernetSettings { AutoNegotiateSpeedAndMode = false, Speed = InterfaceSpeed.B10, DuplexMode = DuplexMode.HalfDuplex };
                config.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "Press_1", Description = "Line 2 press" });
                config.SetupTcpIp(tcpIp);
                config.SetupEthernet(ethernet);
                // The ASCII driver carries byte arrays, which are stored as base 64.
                config.SetupSerialPort(Ascii());
                config.EthernetConfigurationManager.SetupModbusTcpServerSettings(new ModbusTcpServerSetting { EnableModbusTcpServerPort = true });
                config.RtcConfigurationManager.SetupEnableFirmwareRtcSetting(new EnableFirmwareRtcSetting { EnableFirmwareRtc = true });

                // The manager is replaced by the one from the reopened project, so every check
                // below reads from the file.
                config = solution.Reopen(Controllers.Micro850).ConfigurationManager;

                Assert.Equal("Line 2 press", config.GetControllerGeneralSettings().Description);
                Assert.Equal(Describe(tcpIp), Describe(config.GetTcpIpSettings()));
                Assert.Equal(Describe(ethernet), Describe(config.GetEthernetSettings()));
                Assert.Equal(Describe(Ascii()), Describe(config.GetSerialCommSettings()));
                Assert.True(config.EthernetConfigurationManager.GetModbusTcpServerSettings().EnableModbusTcpServerPort);
                Assert.True(config.RtcConfigurationManager.GetEnableFirmwareRtcSetting().EnableFirmwareRtc);
            }
        }

        /// <summary>
        /// The objects the model gets reach persist.ccwx and come back from it; a setting is
        /// refused exactly where its object is missing. The Micro810 lacks the communication
        /// objects, only the Micro810 has an LCD and only the Micro820 a remote LCD, the Modbus
        /// TCP and hard-fault object needs R12 firmware, and the simulator has none of these.
        /// </summary>
        [Theory]
        [InlineData(Controllers.Micro810, "Lcd Rtc")]
        [InlineData(Controllers.Micro820, "Usb TcpIp Ethernet Serial RemoteLcd ModbusTcp HardFault Rtc")]
        [InlineData(Controllers.Micro830, "Usb TcpIp Ethernet Serial Rtc")]
        [InlineData(Controllers.Micro850, "Usb TcpIp Ethernet Serial ModbusTcp HardFault Rtc")]
        [InlineData(Controllers.Micro850Simulator, "")]
        [InlineData(Controllers.Micro870, "Usb TcpIp Ethernet Serial Rtc")]
        public void SettingIsRefusedExactlyWhereTheModelLacksItsObject(string catalogNumber, string accepted)
        {
            using (var solution = new TestSolution())
            {
                // Creating and then reopening makes the refusals reflect the objects loaded from
                // the file, not just those made at creation.
                solution.Create(catalogNumber);
                var config = solution.Reopen(catalogNumber).ConfigurationManager;
                // The setups run in this order on one manager; the accepted names are joined in
                // the same order, so each expected string follows this order rather than
                // alphabetical order.
                var setups = new[]
                {
                    Tuple.Create("Usb", (Action)(() => config.SetupControllerUsbSettings(new ControllerUsbSettings()))),
                    Tuple.Create("TcpIp", (Action)(() => config.SetupTcpIp(new TcpIpSettings { EnableDHCP = true }))),
                    Tuple.Create("Ethernet", (Action)(() => config.SetupEthernet(new EthernetSettings()))),
                    Tuple.Create("Serial", (Action)(() => config.SetupSerialPort(new ShutDownSerialCommSettings()))),
                    Tuple.Create("Lcd", (Action)(() => config.SetupLcd(new LcdSettings()))),
                    Tuple.Create("RemoteLcd", (Action)(() => config.SetupRemoteLcd(new RemoteLcdSettings()))),
                    Tuple.Create("ModbusTcp", (Action)(() => config.EthernetConfigurationManager.SetupModbusTcpServerSettings(new ModbusTcpServerSetting()))),
                    Tuple.Create("HardFault", (Action)(() => config.HardFaultConfigurationManager.SetupHardFaultAutoRestartSetting(new HardFaultSettings()))),
                    Tuple.Create("Rtc", (Action)(() => config.RtcConfigurationManager.SetupAllowRtcChangedInRunModeSetting(new AllowRtcChangedInRunModeSetting())))
                };

                // Record.Exception returns null when the setup succeeds and the thrown exception
                // otherwise.
                var refusals = setups.Select(setup => Tuple.Create(setup.Item1, Record.Exception(setup.Item2))).ToList();

                Assert.Equal(accepted, string.Join(" ", refusals.Where(refusal => refusal.Item2 == null).Select(refusal => refusal.Item1)));
                // Any failure other than CipObjectNotSupportedException, such as an argument
                // error, fails the test.
                Assert.All(refusals.Where(refusal => refusal.Item2 != null), refusal => Assert.IsType<CipObjectNotSupportedException>(refusal.Item2));
            }
        }

        /// <summary>
        /// The inactivity timeout is checked and kept only on versions above R9 (the Micro830 is
        /// version H, 8); below, an out-of-range timeout passes and nothing is kept or shown.
        /// </summary>
        [Theory]
        [InlineData(Controllers.Micro850, true)]
        [InlineData(Controllers.Micro830, false)]
        public void InactivityTimeoutIsCheckedAndKeptOnlyAboveR9(string catalogNumber, bool aboveR9)
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(catalogNumber).ConfigurationManager;
                // 0 and 121 fall just outside the range that the accepted 120 is at the top of.
                foreach (ushort outOfRange in new[] { 0, 121 })
                {
                    var settings = new TcpIpSettings { EnableDHCP = true, IsInactivityTimeoutEnabled = true, InactivityTimeout = outOfRange };
                    // Below R9 the setup must not throw at all: null is not an
                    // ArgumentOutOfRangeException, so the comparison with false holds.
                    Assert.Equal(aboveR9, Record.Exception(() => config.SetupTcpIp(settings)) is ArgumentOutOfRangeException);
                }

                config.SetupTcpIp(new TcpIpSettings { EnableDHCP = true, IsInactivityTimeoutEnabled = true, InactivityTimeout = 120 });

                var read = config.GetTcpIpSettings();
                Assert.Equal(aboveR9, read.IsInactivityTimeoutEnabled);
                // Below R9 the read shows the timeout disabled and 0, even though 120 was given.
                Assert.Equal(aboveR9 ? 120 : 0, read.InactivityTimeout);
            }
        }

        /// <summary>
        /// The Micro870 has R11 firmware and version K (11): it has no Modbus TCP and hard-fault
        /// object, and its firmware RTC option is stored but not shown.
        /// </summary>
        [Fact]
        public void BelowR12TheFirmwareRtcIsHiddenAndModbusTcpAndHardFaultAreMissing()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro870).ConfigurationManager;
                var rtc = config.RtcConfigurationManager;

                // The setup succeeds on R11, yet the getter below returns null.
                rtc.SetupEnableFirmwareRtcSetting(new EnableFirmwareRtcSetting { EnableFirmwareRtc = true });
                rtc.SetupAllowRtcChangedInRunModeSetting(new AllowRtcChangedInRunModeSetting { AllowRtcChangedInRunMode = true });

                Assert.Null(rtc.GetEnableFirmwareRtcSetting());
                // The run-mode RTC option is not gated by firmware and comes back.
                Assert.True(rtc.GetAllowRtcChangedInRunModeSetting().AllowRtcChangedInRunMode);
                Assert.Null(config.EthernetConfigurationManager.GetModbusTcpServerSettings());
                Assert.Null(config.HardFaultConfigurationManager.GetHardFaultAutoRestartSetting());
            }
        }

        /// <summary>
        /// A Micro830 R8 file opened as the R6 model loses its motion object; a Micro810 file with
        /// an ASCII serial port loses the ASCII driver but keeps the port.
        /// </summary>
        [Fact]
        public void LoadDropsWhatTheModelDoesNotSupport()
        {
            using (var solution = new TestSolution())
            {
                // The Micro830 is the R8 model, so the file holds its motion object along with the
                // controller name.
                solution.Create(Controllers.Micro830).ConfigurationManager.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "FromR8" });

                var config = solution.Reopen(Controllers.Micro830R6).ConfigurationManager;

                // The general settings survive the change of model.
                Assert.Equal("FromR8", config.GetControllerGeneralSettings().ControllerName);
                // With the motion object dropped, deleting any axis name is refused before the
                // name matters.
                Assert.Throws<CipObjectNotSupportedException>(() => config.DeleteMotionAxis("Axis1"));
            }

            using (var solution = new TestSolution())
            {
                solution.Create(Controllers.Micro810);
                // The solution is closed before the file is overwritten. The project is then
                // opened through a new CcwSolution on the same folder, so the configuration is
                // read from the hand-written XML.
                solution.Solution.Close();
                File.WriteAllText(Path.Combine(solution.ControllerFolder, "persist.ccwx"), Micro810WithAsciiPort);

                var config = new CcwMicro800ProjectFactory().OpenProject(new CcwSolution(solution.FolderPath), Controllers.Micro810).ConfigurationManager;

                // The port names the ASCII driver that was dropped, so no serial settings are
                // reported.
                Assert.Null(config.GetSerialCommSettings());
                Assert.Throws<CipObjectNotSupportedException>(() => config.SetupSerialPort(Ascii()));
                // The port object from the file is kept, so the shut-down driver is accepted here,
                // even though the Micro810 refuses it in a project made through Create.
                config.SetupSerialPort(new ShutDownSerialCommSettings());
                Assert.IsType<ShutDownSerialCommSettings>(config.GetSerialCommSettings());
            }
        }

        [Fact]
        public void BacklightModesRoundTripOnTheLcdAndTheRemoteLcd()
        {
            // Two solutions are needed because only the Micro810 has an LCD and only the Micro820
            // a remote LCD.
            using (var lcdSolution = new TestSolution())
            using (var remoteSolution = new TestSolution())
            {
                var lcdConfig = lcdSolution.Create(Controllers.Micro810).ConfigurationManager;
                var remoteConfig = remoteSolution.Create(Controllers.Micro820).ConfigurationManager;

                foreach (var mode in BacklightModes)
                {
                    // The LCD needs EnableConfiguration, otherwise the backlight mode would not be
                    // stored.
                    lcdConfig.SetupLcd(new LcdSettings { EnableConfiguration = true, BacklightMode = mode });
                    remoteConfig.SetupRemoteLcd(new RemoteLcdSettings { BacklightMode = mode });
                    Assert.Equal(mode, lcdConfig.GetLcdSettings().BacklightMode);
                    Assert.Equal(mode, remoteConfig.GetRemoteLcdSettings().BacklightMode);
                }
            }
        }

        /// <summary>
        /// The memory card and the LCD read the same two status flags.
        /// </summary>
        [Fact]
        public void LoadMemoryOperationsRoundTripThroughTheStatusFlags()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro810).ConfigurationManager;

                foreach (var operation in new[] { LoadMemoryOperation.None, LoadMemoryOperation.LoadIfError, LoadMemoryOperation.LoadAlways })
                {
                    config.SetupMemoryCard(new MemoryCardSettings { LoadMemoryOperation = operation });
                    Assert.Equal(operation, config.GetMemoryCardSettings().LoadMemoryOperation);
                    // The operation is written only through the memory card, so the LCD getter
                    // reading it back shows the shared status flags.
                    Assert.Equal(operation, config.GetLcdSettings().Operation);
                }
            }
        }

        /// <summary>
        /// The LCD stores the contrast percentage in the device's range 15 to 35, so a percentage
        /// between the steps of 5 comes back truncated to the step below.
        /// </summary>
        [Fact]
        public void LcdContrastIsStoredInTheDeviceRange()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro810).ConfigurationManager;

                // Each pair is the contrast given and the contrast expected. 8 lies between the
                // steps 5 and 10 and comes back as 5; 0, 55 and 100 fall on steps and come back
                // unchanged.
                foreach (var contrast in new[] { new[] { 0, 0 }, new[] { 8, 5 }, new[] { 55, 55 }, new[] { 100, 100 } })
                {
                    config.SetupLcd(new LcdSettings { EnableConfiguration = true, LcdContrast = (ushort)contrast[0] });
                    Assert.Equal(contrast[1], config.GetLcdSettings().LcdContrast);
                }
            }
        }

        [Fact]
        public void NullAndInvalidArgumentsAreRefused()
        {
            using (var solution = new TestSolution())
            {
                var config = solution.Create(Controllers.Micro820).ConfigurationManager;

                // Each setup given null must throw exactly ArgumentNullException; Assert.Throws
                // does not accept derived types.
                Assert.All(new Action[]
                {
                    () => config.SetupControllerInfo(null),
                    () => config.SetupControllerUsbSettings(null),
                    () => config.SetupTcpIp(null),
                    () => config.SetupEthernet(null),
                    () => config.SetupSerialPort(null),
                    () => config.SetupLcd(null),
                    () => config.SetupRemoteLcd(null),
                    () => config.SetupMemoryCard(null),
                    () => config.EthernetConfigurationManager.SetupModbusTcpServerSettings(null),
                    () => config.HardFaultConfigurationManager.SetupHardFaultAutoRestartSetting(null),
                    () => config.RtcConfigurationManager.SetupAllowRtcChangedInRunModeSetting(null),
                    () => config.RtcConfigurationManager.SetupEnableFirmwareRtcSetting(null)
                }, setup => Assert.Throws<ArgumentNullException>(setup));

                // Assert.Throws needs exactly ArgumentException here, so an ArgumentNullException
                // or ArgumentOutOfRangeException would fail. The cases are an octet of 300, a mask
                // that is not an address, a missing gateway and an unknown driver.
                Assert.All(new Action[]
                {
                    () => config.SetupTcpIp(new TcpIpSettings { IpAddress = "300.1.1.1", SubnetMask = "255.0.0.0", GatewayAddress = "10.0.0.1" }),
                    () => config.SetupTcpIp(new TcpIpSettings { IpAddress = "10.0.0.2", SubnetMask = "mask", GatewayAddress = "10.0.0.1" }),
                    () => config.SetupTcpIp(new TcpIpSettings { IpAddress = "10.0.0.2", SubnetMask = "255.0.0.0" }),
                    () => config.SetupSerialPort(new UnknownSerialDriver())
                }, setup => Assert.Throws<ArgumentException>(setup));
            }
        }

        /// <summary>
        /// XML in the object store's layout: one Micro810 controller with a serial port whose
        /// ComDriver is Ascii and an ASCII driver object with no values, which loads with its
        /// defaults.
        /// </summary>
        private const string Micro810WithAsciiPort =
            "<ObjectStore><Controller Name=\"Micro810\">" +
            "<Object Type=\"FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.SerialPortObject\"><ComDriver>Ascii</ComDriver></Object>" +
            "<Object Type=\"FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.ASCIIComDriverObject\" />" +
            "</Controller></ObjectStore>";

        private static AsciiSerialCommSettings Ascii()
        {
            var ascii = new AsciiSerialCommSettings { BaudRate = BaudRate.B9600, Parity = Parity.Even, DataBits = DataBits.P7, StopBits = StopBits.B2, ControlLine = ControlLine.Rts, RtsSendDelay = 5, RtsOffDelay = 6, DeletionMode = DeletionMode.Word, IsEchoMode = true, EnableXonXoff = true };
            // The character lists are set through methods rather than properties, so Describe has
            // to read them separately.
            ascii.SetAppendChars(new byte[] { 13, 10 });
            ascii.SetTerminationChars(new byte[] { 3 });
            return ascii;
        }

        /// <summary>
        /// The type and every property of a settings object, and the characters of an ASCII one.
        /// </summary>
        private static string Describe(object settings)
        {
            // Properties are sorted by name so that the text does not depend on reflection order.
            // Each value is formatted with ToString, so enums appear by name.
            var values = settings.GetType().GetProperties().OrderBy(property => property.Name)
                .Select(property => property.Name + "=" + property.GetValue(settings, null));
            var ascii = settings as AsciiSerialCommSettings;
            if (ascii != null)
            {
                // Only ASCII settings carry the append and termination characters, and these are
                // joined as numbers.
                values = values.Concat(new[] { "Append=" + string.Join(",", ascii.GetAppendChars()), "Termination=" + string.Join(",", ascii.GetTerminationChars()) });
            }
            return settings.GetType().Name + ": " + string.Join("; ", values);
        }

        /// <summary>
        /// A serial settings type unknown to the configuration manager.
        /// </summary>
        private class UnknownSerialDriver : ISerialCommSettings
        {
            public SerialCommDriver Driver
            {
                // The driver value is cast from the integer 9; SetupSerialPort is expected to
                // reject it with ArgumentException.
                get { return (SerialCommDriver)9; }
            }
        }
    }
}
