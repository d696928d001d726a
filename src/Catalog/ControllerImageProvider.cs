/*
 * Maps a catalog ID to a controller image. The map is built once from the embedded DeviceImages
 * XML after MergeManager has merged extra entries into it. Each lookup then resolves the mapped
 * image name from the DataAndMetadataRes resources first, and otherwise through
 * ControllerImageManager. Blank IDs, unmapped IDs and blank image names all yield null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.ControlInfoCollector;
using System.Linq;
using SELDALOR.Micro800.Globalization;
using System.Diagnostics;

namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    public static class ControllerImageProvider
    {
        #region Public API's

        /// <summary>
        /// This method is used to get the controller images.
        /// </summary>
        /// <param name="catalogID">Device catalog ID.</param>
        /// <returns>Image object.</returns>
        public static Image GetControllerImage(string catalogID)
        {

            if (string.IsNullOrWhiteSpace(catalogID))
            {
                return null;
            }

            //Load DeviceImages from xml file.
            lock (DeviceImageMap)
            {
                if (!DeviceImageMap.Any())
                {
                    LoadDeviceImageMap();
                }
            }

            // Keys are matched exactly, using the dictionary's default case-sensitive string
            // comparison.
            if (!DeviceImageMap.ContainsKey(catalogID))
            {
                return null;
            }
            string imageName = DeviceImageMap[catalogID];
            if (string.IsNullOrWhiteSpace(imageName))
            {
                return null;
            }
            // A resource that exists but is not an Image also falls through to
            // ControllerImageManager.
            return DataAndMetadataRes.ResourceManager.GetObject(imageName) as Image ?? ControllerImageManager.GetControllerImage(imageName);
        }
        #endregion

        #region Device Image Map
        private static XElement controllerImagesElement;
        private static readonly Dictionary<string, string> DeviceImageMap = new Dictionary<string, string>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static XElement ControllerImagesElement
        {
            get
            {
                if (controllerImagesElement != null)
                {
                    return controllerImagesElement;
                }
                // Parsed and merged once, then kept in the static field. It is only reached from
                // LoadDeviceImageMap while the lock is held.
                controllerImagesElement = XElement.Parse(Micro800DeviceDetailsMetadataRes.DeviceImages);
                MergeManager.MergeDeviceImages(controllerImagesElement);
                return controllerImagesElement;
            }
        }
        private static void LoadDeviceImageMap()
        {
            XElement deviceImageMaps = ControllerImagesElement.Element("DeviceImageMaps");
            if (deviceImageMaps != null)
            {
                foreach (XElement item in deviceImageMaps.Descendants("DeviceImageMap"))
                {
                    XAttribute catalogIDAttrib = item.Attribute("catalogID");
                    XAttribute imageAttrib = item.Attribute("image");
                    if (catalogIDAttrib == null || imageAttrib == null) { throw new ApplicationException("Missing 'catalogID' or 'image' attribute in DeviceImageMap element."); }
                    // An entry missing either attribute aborts the load with ApplicationException,
                    // and a duplicate catalog ID makes Dictionary.Add throw. Entries added before
                    // such a failure remain, so the map is no longer empty and is not reloaded.
                    DeviceImageMap.Add(catalogIDAttrib.Value, imageAttrib.Value);
                }
            }
            else
            {
                throw new ApplicationException("Could not find DeviceImageMaps element in DeviceImages.xml.");
            }
        }

        #endregion
    }
}
