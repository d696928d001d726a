// Stand-in for the workbench host: merges the metadata of installed add-on packages into the
// workbench's own. The stand-in workbench installs no add-on packages (its PackagesToLoad folder
// is empty), so there is nothing to merge and the metadata stays as embedded.
using System.Xml.Linq;

namespace SELDALOR.ControlInfoCollector
{
    public static class MergeManager
    {
        public static void MergeSuperTdb(XElement superTdb)
        {
        }

        public static void MergeDeviceImages(XElement deviceImages)
        {
        }
    }
}
