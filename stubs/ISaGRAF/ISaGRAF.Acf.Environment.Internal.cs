// Stand-in for the workbench host: where the engine finds the product's install files.
using System.IO;

namespace ISaGRAF.Acf.Environment.Internal
{
    public interface IAcfFileInfoProvider
    {
        FileInfo ProductIniFileInfo { get; }
    }
}
