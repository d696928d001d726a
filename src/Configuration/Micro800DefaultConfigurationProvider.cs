/*
 * Builds the default configuration for a Micro800 controller as a sequence of CIP configuration
 * objects, choosing which objects to include from the controller family, simulator flag, firmware
 * major revision and motion data. GetDefaultConfigObjects is an iterator: it checks its argument,
 * yields a core set every controller gets, then yields optional objects, each gated by a private
 * predicate. The predicates only read the device data and keep no state, so their order does not
 * matter. Callers see objects in the order they are yielded.
 */
namespace SELDALOR.AutomationInterface.Micro800.Configuration
{
    using System;
    using System.Collections.Generic;
    using SELDALOR.Micro800.Motion;
    using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
    using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using DataProtection = FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
    using DLGRCP = FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;

    public class Micro800DefaultConfigurationProvider : SELDALOR.AutomationInterface.Micro800.Types.Configuration.IMicro800DefaultConfigurationProvider
    {
        #region Implemented Interfaces

        #region IMicro800DefaultConfigurationProvider

        /// <summary>
        /// Because this is an iterator, the null and type checks below run only when enumeration
        /// starts, not when the method is called.
        /// </summary>
        public IEnumerable<ICIPConfigObject> GetDefaultConfigObjects(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data micro800Data)
        {
            if (micro800Data == null)
            {
                throw new ArgumentNullException("micro800Data");
            }

            // ProductId, DefaultAssignedName, Motion and FBMotion are read from the concrete
            // Micro800Data, so any other IMicro800Data implementation is rejected with
            // ArgumentException.
            var micro800ControllerData = micro800Data as SELDALOR.AutomationInterface.Micro800.Catalog.Micro800Data;
            if (micro800ControllerData == null)
            {
                throw new ArgumentException("micro800Data is incorrect");
            }

            // These seven objects are yielded for every controller, simulator or not.
            yield return new IdentityObject(micro800ControllerData.ProductId) { Assigned_Name = micro800ControllerData.DefaultAssignedName };
            yield return new ProcessorHardwareInformation();
            // The plugin module count is narrowed to ushort; in an unchecked context a count above
            // 65535 would wrap, for example 65536 becomes 0.
            yield return new UniversalPortConfig((ushort)micro800Data.NumberOfPluginModules);
            yield return new SystemStatus();
            yield return new IOConfig(micro800Data);
            yield return new IOAutoConfig();
            yield return new UPAutoConfig((ushort)micro800Data.NumberOfPluginModules);

            // A simulator gets no wall clock, memory module or trim pot object.
            if (!(micro800ControllerData.IsSimulator()))
            {
                yield return new WallClockTimeObject();
                yield return new MemoryModule();
                yield return new TrimPot();
            }

            // Exactly one fault log object is always yielded: the enhanced one when the firmware
            // major revision is at least R11, the older one below that.
            if (micro800Data.FirmwareOSRevision.Major >= PPICDConstants.R11_MAJORVERSION)
            {
                yield return new TechnicalSupportFaultLogEnhanced();
            }
            else
            {
                yield return new TechnicalSupportFaultLog();
            }

            // LCD and embedded EDS split on Micro810: a real Micro810 gets the LCD and no EDS, any
            // other family gets the EDS, and a Micro810 simulator gets neither.
            if (IsLcdObjectSupported(micro800ControllerData))
            {
                yield return new LCDObject();
            }

            if (IsEmbeddedEdsSupported(micro800ControllerData))
            {
                yield return new EmbeddedEDS();
            }

            // Holds for every non-simulator, so those controllers get both this object and the
            // wall clock object above.
            if (IsRealTimeClockSupported(micro800ControllerData))
            {
                yield return new RealTimeClock(micro800Data);
            }

            if (IsRemoteLcdSupported(micro800ControllerData))
            {
                yield return new RemoteLCDConfig();
                yield return new RemoteLCDBootMessageConfig();
            }

            if (IsDatalogAndRecipeSupported(micro800ControllerData))
            {
                // The datalog and recipe managers each get their own new DLGRCP_Config together
                // with the product family name.
                yield return new DatalogObject(new DLGRCP.DLG_Manager(new DLGRCP.DLGRCP_Config(), micro800Data.ProductFamilyName));
                yield return new RecipeObject(new DLGRCP.RCP_Manager(new DLGRCP.DLGRCP_Config(), micro800Data.ProductFamilyName));
            }

            // Serial, USB and Ethernet objects share one rule, non-Micro810 and non-simulator, so
            // they appear or are left out together.
            if (IsSerialPortDriverSupported(micro800ControllerData))
            {
                yield return new SerialPortObject();
                yield return new ASCIIComDriverObject();
                yield return new DF1ComDriverObject();
                yield return new ModbusSerialLinkObject();
                yield return new MB_Server();
            }

            if (IsUsbComDriverSupported(micro800ControllerData))
            {
                yield return new USBComDriverObject();
            }

            if (micro800Data.IsDataProtectionSupported())
            {
                yield return new DataProtection.DataProtectionConfig();
            }

            if (IsEthernetSupported(micro800ControllerData))
            {
                yield return new TCPIPObject(micro800Data);
                yield return new EthernetLinkObject();
            }

            if (IsExpansionIOSupported(micro800ControllerData))
            {
                yield return new ExpansionIOConfig();
                yield return new ExpansionIOAutoConfig();
                yield return new ExpansionIOInputData();
            }

            // Motion objects depend only on whether motion data is present on the controller, not
            // on its family or firmware.
            if (micro800ControllerData.Motion != null)
            {
                yield return new CIPMotion(micro800ControllerData.Motion);
            }
            
            if (micro800ControllerData.FBMotion != null)
            {
                yield return new CIPFBMotion(micro800ControllerData.FBMotion);
            }

            // The HSC page is added for a Micro820 with HSC support, or for any controller with
            // feedback motion support.
            if (this.IsHscConfigPageSupported(micro800Data))
            {
               yield return new MotionHSCApplicationCIP();
            }

            if (this.IsControllerConfigCrcSupported(micro800Data))
            {
                yield return new MiscellaneousConfiguration();
            }

            if (this.IsHscInstructionModeSupported(micro800Data))
            {
                yield return new HSCInstructionsCIP();
            }

            if (this.IsMiscellaneousConfigurations2Supported(micro800Data))
            {
                yield return new MiscellaneousConfiguration2();
            }
        }
        
        private static bool IsEmbeddedEdsSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return !data.IsMicro810();
        }

        private static bool IsLcdObjectSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            // Simulators are excluded, so only a real Micro810 gets the LCD object.
            return (data.IsMicro810() && !data.IsSimulator());
        }

        private static bool IsRealTimeClockSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return !data.IsSimulator();
        }

        private static bool IsRemoteLcdSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return (data.IsMicro820() && !data.IsSimulator());
        }

        private static bool IsDatalogAndRecipeSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            // Applies to simulators too, since only the family is checked.
            return data.IsMicro820();
        }

        private static bool IsSerialPortDriverSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return !data.IsMicro810() && !data.IsSimulator();
        }

        private static bool IsUsbComDriverSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return !data.IsMicro810() && !data.IsSimulator();
        }

        private static bool IsEthernetSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            return !data.IsMicro810() && !data.IsSimulator();
        }

        private static bool IsExpansionIOSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            // Only Micro850 and Micro870 take expansion I/O; simulator status is not checked.
            return data.IsMicro850() || data.IsMicro870();
        }

        private bool IsHscConfigPageSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            if (data.IsMicro820() && data.IsHscSupported())
            {
                return true;
            }

            // Reached when the Micro820 check fails, so feedback motion alone is enough for any
            // family.
            return data.IsFeedbackMotionSupported();
        }

        private bool IsControllerConfigCrcSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            var firmwareVersion = data.FirmwareOSRevision;
            // Micro810 never qualifies; the other four families qualify from major revision R9
            // upward, with the minor revision ignored.
            return (data.IsMicro820() || data.IsMicro830() || data.IsMicro850() || data.IsMicro870()) &&
                   firmwareVersion.Major >= PPICDConstants.R9_MAJORVERSION;
        }

        private bool IsHscInstructionModeSupported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            // A simulator is excluded before the family and firmware checks.
            if (data.IsSimulator())
            {
                return false;
            }

            var firmwareVersion = data.FirmwareOSRevision;
            return (data.IsMicro820() || data.IsMicro830() || data.IsMicro850() || data.IsMicro870()) &&
                   firmwareVersion.Major >= PPICDConstants.R11_MAJORVERSION;
        }

         private bool IsMiscellaneousConfigurations2Supported(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        {
            // From GetDefaultConfigObjects the argument is never null, since it is checked there;
            // this only guards other callers.
            if (data == null)
            {
                return false;
            }

            // Only the firmware major revision is checked, so any family, simulator included,
            // qualifies from R12 upward.
            return data.FirmwareOSRevision.Major >= PPICDConstants.R12_MAJORVERSION;
        }
        #endregion
        #endregion
    }
}
