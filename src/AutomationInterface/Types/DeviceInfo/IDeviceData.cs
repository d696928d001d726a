/*
 * Read-only view of a catalog device. DeviceData implements it with a settable description and
 * image, and an empty subcategory.
 */
using System.Drawing;

namespace SELDALOR.AutomationInterface.Types.DeviceInfo
{
    /// <summary>
    /// A device of the catalog.
    /// </summary>
    public interface IDeviceData
    {
        string DeviceType { get; }
        string CatalogId { get; }
        string SubCategory { get; }
        string Description { get; }
        string AdditionalDescription { get; }
        Image DeviceImage { get; }
    }
}
