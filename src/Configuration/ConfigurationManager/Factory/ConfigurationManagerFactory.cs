/*
 * Maps each feature Guid to one configuration manager instance, created along with the factory, so
 * every lookup with the same Guid on the same factory returns the same object. The managers come
 * with no data provider, container or project assigned, and callers set those on the returned
 * instance before using it.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Memory;
using SELDALOR.Micro800Validator;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Factory
{
    public class ConfigurationManagerFactory
    {
        #region Fields
        readonly Dictionary<Guid, IConfigurationManager> configurationManagerDictionary = new Dictionary<Guid, IConfigurationManager>
        {
            {Micro800FeatureConstants.MemoryFeatureGuid,new MemoryConfigurationManager()},
            {Micro800FeatureConstants.EthernetFeatureGuid,new EthernetConfigurationManager()},
            {Micro800FeatureConstants.HardFaultFeatureGuid,new HardFaultConfigurationManager()},
            {Micro800FeatureConstants.RealTimeClockFeatureGuid,new RtcConfigurationManager()},
            {Micro800FeatureConstants.GeneralFeatureGuid,new GeneralConfigurationManager()}
        };
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets an appropriate configuration manager based on the Id that is passed as an argument.
        /// </summary>
        [DebuggerStepThrough]
        public IConfigurationManager GetConfigManager(Guid configurationManagerId)
        {
            // An unknown Guid yields null rather than a KeyNotFoundException.
            if (configurationManagerDictionary.ContainsKey(configurationManagerId))
            {
                return configurationManagerDictionary[configurationManagerId];
            }
            return null;
        }
        #endregion
    }
}
