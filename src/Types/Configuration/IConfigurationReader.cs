/*
 * Declares the contract for reading the CIP configuration objects of one named controller from a
 * given path, returned as a sequence.
 */
using System.Collections.Generic;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    /// <summary>
    /// Micro800 Series Configuration reader functionality
    /// </summary>
    internal interface IConfigurationReader
    {
        IEnumerable<ICIPConfigObject> Read(string path, string controllerName);
    }
}
