/*
 * Declares the contract a configuration manager exposes: only a Guid identifier,
 * ConfigurationManagerId.
 */
using SELDALOR.AutomationInterface.Types.Interfaces;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using System;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface
{
    public interface IConfigurationManager
    {
        Guid ConfigurationManagerId { get; }
    }
}
