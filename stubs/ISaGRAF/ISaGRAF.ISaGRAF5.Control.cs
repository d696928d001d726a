// Stand-in for the workbench host: the IEC 61131 engine's proxies.
using System.Collections.Generic;
using ISaGRAF.Acf.Control;

namespace ISaGRAF.ISaGRAF5.Control
{
    /// <summary>
    /// Marks an object that the engine's automation layer may hold.
    /// </summary>
    public interface IAamProxy
    {
    }

    /// <summary>
    /// A model object that stands for the engine's own object.
    /// </summary>
    public interface IIsa5Proxy
    {
        object Remote { get; }
    }

    public interface IIsa5Variable : IAcfVariable
    {
        /// <summary>
        /// The array dimensions of the variable; empty for a single value.
        /// </summary>
        IList<IAcfRange> Dimensions { get; }
    }
}
