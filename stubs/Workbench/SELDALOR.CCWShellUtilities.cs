// Stand-in for the workbench host: the shell's helpers for controller projects.
using System;
using System.Linq;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using ISaGRAF.ISaGRAF5.DeviceManagement;
using ISaGRAF.ISaGRAF5.Model;

namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// Gives the engine project of a controller project.
    /// </summary>
    public interface IAcfCamProjectProvider
    {
        IAcfCamProject GetCamProject();
    }

    public static class Micro800Utility
    {
        /// <summary>
        /// The controller target of the configuration's project (not the simulator).
        /// </summary>
        public static IIsa5Target GetMicro800Target(IIsa5Configuration configuration)
        {
            return ((Isa5Configuration)configuration).Project.DeviceInfos.OfType<IIsa5Target>()
                .FirstOrDefault(d => !string.Equals(d.Name, "SIMULATOR", StringComparison.OrdinalIgnoreCase));
        }
    }
}
