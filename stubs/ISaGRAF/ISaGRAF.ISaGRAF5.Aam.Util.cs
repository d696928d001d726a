// Stand-in for the workbench host: the engine's symbol lookup.
using System;
using System.Linq;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Model;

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
            return ((Isa5Variable)variable).Scope.Symbols()
                .Where(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                .OfType<T>()
                .FirstOrDefault();
        }
    }
}
