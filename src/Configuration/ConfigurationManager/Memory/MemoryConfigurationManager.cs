/*
 * Registers the memory feature with the factory by exposing MemoryFeatureGuid as its
 * ConfigurationManagerId. Beyond the members inherited from ConfigurationManagerBase, it adds no
 * read or write operations of its own.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.Micro800Validator;
using SELDALOR.Micro800Validator.Interface.Memory;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;


namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Memory
{
    public class MemoryConfigurationManager : ConfigurationManagerBase, IMemoryConfigurationManager, IConfigurationManager
    {
        #region Fields
        private IMemoryValidator validator;
        #endregion

        #region Properties
        public Guid ConfigurationManagerId
        {
            #region Getter

            get
            {
                // Must equal the key this instance is stored under in ConfigurationManagerFactory,
                // so lookups by id and by instance agree.
                return Micro800FeatureConstants.MemoryFeatureGuid;
            }
            #endregion
        }
        #endregion
    }
}
