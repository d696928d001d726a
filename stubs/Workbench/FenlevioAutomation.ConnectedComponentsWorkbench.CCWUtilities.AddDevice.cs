// Stand-in for the workbench host: the catalog text of the devices.
using System.Globalization;
using System.Xml.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using FenlevioAutomation.ConnectedComponentsWorkbench.Utilities;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    /// <summary>
    /// The description, additional description and keywords of a device, by catalog number, read
    /// from the Text element of its metadata entry. The stand-in's texts are in one language, so
    /// the culture is not used. An unknown catalog number gives null.
    /// </summary>
    public class CatalogDetailsProvider
    {
        public string GetDeviceDescriptionById(string catalogId, CultureInfo culture)
        {
            return GetText(catalogId, "Description");
        }

        public string GetDeviceAdditionalDescriptionById(string catalogId, CultureInfo culture)
        {
            return GetText(catalogId, "AdditionalDescription");
        }

        public string GetDeviceKeywordById(string catalogId, CultureInfo culture)
        {
            return GetText(catalogId, "Keywords");
        }

        private static string GetText(string catalogId, string name)
        {
            XElement device = MetadataControllers.Find(MetaDataXMLConstants.CatalogID, catalogId);
            XElement text = device == null ? null : device.Element("Text");
            return text == null ? null : (string)text.Attribute(name);
        }
    }
}
