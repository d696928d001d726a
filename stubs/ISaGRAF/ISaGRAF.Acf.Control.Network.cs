// Stand-in for the workbench host: the IEC 61131 engine's devices.
using ISaGRAF.Acf.Core;

namespace ISaGRAF.Acf.Control.Network
{
    /// <summary>
    /// A device of the project: the controller target or the simulator.
    /// </summary>
    public interface IAcfDeviceInfo : IAcfNamedPart
    {
    }
}
