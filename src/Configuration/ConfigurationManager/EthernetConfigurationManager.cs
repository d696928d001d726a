/*
 * Reads and writes the Modbus TCP server enable flag. The flag lives in the controller's
 * MiscellaneousConfiguration2 object, which each call looks up by its GUID in the shared
 * configuration container. The getter turns a missing object into null, while the setup method
 * turns it into CipObjectNotSupportedException, so a caller can probe with the getter first.
 * Micro800ConfigContainer must be assigned before either call, and Micro800DataProvider must be
 * assigned before the setup error path runs.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.AutomationInterface.Micro800.Types.Exceptions;
using SELDALOR.Micro800Validator;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Diagnostics;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager
{
    public class EthernetConfigurationManager : ConfigurationManagerBase, IEthernetConfigurationManager, IConfigurationManager
    {
        #region Fields
        /// <summary>
        /// Lock private to this instance; it serializes this class's reads and writes of the
        /// container, but not those of other managers that hold the same container.
        /// </summary>
        private readonly object syncObj = new object();
        #endregion

        #region Properties
        public Guid ConfigurationManagerId
        {
            #region Getter

            [DebuggerStepThrough]
            get
            {
                // The same Guid the factory uses as this manager's key, so a lookup by id and the
                // instance's own id agree.
                return Micro800FeatureConstants.EthernetFeatureGuid;
            }
            #endregion
        }
        #endregion

        #region Public Method

        public IModbusTcpServerSetting GetModbusTcpServerSettings()
        {
            lock (syncObj)
            {
                // FirstOrDefault followed by the as cast yields null both when no entry has the
                // GUID and when the entry found is of another type.
                var ethernetConfig = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid() ==
                    SuperTDBConstants.GUID_MiscellaneousConfig2) as MiscellaneousConfiguration2;
                if (null == ethernetConfig)
                {
                    return null;
                }
                // Returns a fresh settings object holding a copy of the flag; changing it does not
                // touch the container until it is passed to SetupModbusTcpServerSettings.
                return new ModbusTcpServerSetting { EnableModbusTcpServerPort = ethernetConfig.IsEnabledDisModbus };
            }
        }

        public void SetupModbusTcpServerSettings(IModbusTcpServerSetting settings)
        {
            if (null == settings)
            {
                throw new ArgumentNullException("settings", "Modbus TCP Server settings cannot be null.");
            }
            lock (syncObj)
            {
                var ethernetConfig = Micro800ConfigContainer
                    .FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_MiscellaneousConfig2) as MiscellaneousConfiguration2;
                if (null != ethernetConfig)
                {
                    ethernetConfig.IsEnabledDisModbus = settings.EnableModbusTcpServerPort;

                }
                else
                {
                    // The controller's catalog id is read only on this failure path, to name the
                    // controller type that lacks the object.
                    throw new CipObjectNotSupportedException("Modbus TCP Server configuration is not support in "
                        + "the controller type: " + Micro800DataProvider.GetControllerData().CatalogId);
                }
            }
        }
        #endregion
    }
}
