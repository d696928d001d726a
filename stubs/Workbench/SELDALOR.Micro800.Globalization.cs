// Stand-in for the workbench host: the workbench's texts and resources.
using System.Resources;

namespace SELDALOR.Micro800.Globalization
{
    public static class PresentationAndUIRes
    {
        public const string USBPortCaption = "USB Port";
    }

    /// <summary>
    /// The workbench's own data and metadata resources.
    /// </summary>
    public static class DataAndMetadataRes
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("WorkbenchStandIn.DataAndMetadataRes", typeof(DataAndMetadataRes).Assembly);

        public static ResourceManager ResourceManager
        {
            get { return resourceManager; }
        }
    }
}
