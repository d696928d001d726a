// Stand-in for the workbench host: the engine's symbol lookup.
using System;
using ISaGRAF.Acf.Control;

namespace ISaGRAF.ISaGRAF5.Aam.Util
{
    public static class AcfUtility
    {
        /// <summary>
        /// Finds the symbol of that name that the variable's scope can see, or null.
        /// </summary>
        public static T GetAcfSymbol<T>(this IAcfVariable variable, string name)
            where T : class
        {
            throw new NotImplementedException();
        }
    }
}
