/*
 * Reads and writes the hard fault auto-restart flag. It is kept in the same
 * MiscellaneousConfiguration2 object that the Ethernet manager uses for its Modbus flag, found by
 * GUID in the configuration container. Setup copies RestartController into HardFaultAutoRestart,
 * and throws CipObjectNotSupportedException when the object is absent or of another type; the
 * getter returns null in that case. The container must be assigned first, and the data provider
 * too for the error message.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.HardFault;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.AutomationInterface.Micro800.Types.Exceptions;
using SELDALOR.Micro800Validator;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Diagnostics;
using System.Linq;
using IHardFaultSetting = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault.IHardFaultSettings;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager
{
    public class HardFaultConfigurationManager : ConfigurationManagerBase, IConfigurationManager, IHardFaultConfigurationManager
    {
        #region Fields
        /// <summary>
        /// Guards this instance's container access; each manager has its own lock object.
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
                return Micro800FeatureConstants.HardFaultFeatureGuid;
            }
            #endregion
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Setup hard fault auto-restart settings for the project.
        /// </summary>
        public void SetupHardFaultAutoRestartSetting(IHardFaultSetting settings)
        {
            // Checked before the lock and the lookup, so a null argument fails even on a
            // controller without the object.
            if (null == settings)
            {
                throw new ArgumentNullException("settings", "Hard Fault settings cannot be null.");
            }
            lock (syncObj)
            {
                // The cast to MiscellaneousConfiguration2 turns an entry of another type into
                // null, which is treated the same as a missing entry.
                var hardFaultSettings = Micro800ConfigContainer
                    .FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_MiscellaneousConfig2) as MiscellaneousConfiguration2;
                if (null != hardFaultSettings)
                {
                    hardFaultSettings.HardFaultAutoRestart = settings.RestartController;
                }
                else
                {
                    // The catalog id from the data provider is fetched only here, to name the
                    // controller type in the message.
                    throw new CipObjectNotSupportedException("Hard Fault configuration is not support in "
                        + "the controller type: " + Micro800DataProvider.GetControllerData().CatalogId);
                }
            }
        }

        /// <summary>
        /// Gets hard fault auto-restart settings for current project.
        /// </summary>
        public IHardFaultSetting GetHardFaultAutoRestartSetting()
        {
            lock (syncObj)
            {
                var miscConfig = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid() ==
                    SuperTDBConstants.GUID_MiscellaneousConfig2) as MiscellaneousConfiguration2;
                if (null == miscConfig)
                {
                    return null;
                }
                // Returns a detached settings object; edits to it reach the controller data only
                // through SetupHardFaultAutoRestartSetting.
                return new HardFaultSettings { RestartController = miscConfig.HardFaultAutoRestart };
            }
        }

        #endregion
    }
}
