// Stand-in for the workbench host: merges the metadata of installed add-on packages into the
// workbench's own.
using System;
using System.Xml.Linq;

namespace SELDALOR.ControlInfoCollector
{
    public static class MergeManager
    {
        public static void MergeSuperTdb(XElement superTdb)
        {
            throw new NotImplementedException();
        }

        public static void MergeDeviceImages(XElement deviceImages)
        {
            throw new NotImplementedException();
        }
    }
}
