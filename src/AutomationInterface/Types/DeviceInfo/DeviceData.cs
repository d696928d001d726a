using System.Drawing;

namespace SELDALOR.AutomationInterface.Types.DeviceInfo
{
    /// <summary>
    /// A device of the catalog, known by its type and catalog number.
    /// </summary>
    public class DeviceData : IDeviceData
    {
        public DeviceData(string deviceType, string catalogId)
        {
            DeviceType = deviceType;
            CatalogId = catalogId;
        }

        public string DeviceType { get; private set; }

        public string CatalogId { get; private set; }

        /// <summary>
        /// The family of the device; a plain device has none.
        /// </summary>
        public virtual string SubCategory
        {
            get { return string.Empty; }
        }

        public string Description { get; set; }

        public string AdditionalDescription { get; set; }

        public Image DeviceImage { get; set; }
    }
}
