// Stand-in for the workbench host: the IEC 61131 engine's controller target.
using System.Collections.Generic;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Control.Network;

namespace ISaGRAF.ISaGRAF5.DeviceManagement
{
    public interface IIsa5Target : IAcfDeviceInfo
    {
        /// <summary>
        /// The POUs that run on the target.
        /// </summary>
        IEnumerable<IAcfPou> Pous { get; }

        /// <summary>
        /// The temporary variable size.
        /// </summary>
        int SM { get; set; }
    }
}
