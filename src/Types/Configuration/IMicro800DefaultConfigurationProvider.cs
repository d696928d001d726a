/*
 * Gives the default CIP configuration objects for a controller, derived from its Micro800 catalog
 * data.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    #region interfaces

    internal interface IMicro800DefaultConfigurationProvider
    {
        System.Collections.Generic.IEnumerable
            <FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase.ICIPConfigObject> GetDefaultConfigObjects(
                SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data micro800Data);
    }

    #endregion
}
