/*
 * Supplies the Product.ini file found in the parent of the packages-to-load directory, or null
 * when no such file exists.
 */
using System.IO;
using ISaGRAF.Acf.Environment.Internal;
using SELDALOR.AutomationInterface.Micro800.Utilities;

namespace SELDALOR.AutomationInterface.Micro800
{
    internal class Cam5FileInfoProvider : IAcfFileInfoProvider
    {
        FileInfo IAcfFileInfoProvider.ProductIniFileInfo
        {
            get
            {
                var productIni = new FileInfo(Path.Combine(Directory.GetParent(ControllerProjectUtils.GetCcwPackagesToLoadDirectoryInfo().FullName).FullName, "Product.ini"));
                // Existence is checked on every get, because a new FileInfo is built each time.
                return productIni.Exists ? productIni : null;
            }
        }
    }
}
