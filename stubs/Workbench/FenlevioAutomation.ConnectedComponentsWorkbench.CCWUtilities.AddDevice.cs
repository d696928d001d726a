// Stand-in for the workbench host: the catalog text of the devices.
using System;
using System.Globalization;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.CCWUtilities.AddDevice
{
    /// <summary>
    /// The description, additional description and keywords of a device, by catalog number.
    /// </summary>
    public class CatalogDetailsProvider
    {
        public string GetDeviceDescriptionById(string catalogId, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public string GetDeviceAdditionalDescriptionById(string catalogId, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public string GetDeviceKeywordById(string catalogId, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
