using System.Collections.Generic;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Types.Interfaces
{
    /// <summary>
    /// Lists the devices of a catalog.
    /// </summary>
    public interface IDeviceCatalogProvider
    {
        IEnumerable<T> GetDeviceDetailsOfType<T>()
            where T : IDeviceData;
    }
}
