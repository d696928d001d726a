// Stand-in for the workbench host: the workbench's variable helpers.
using System;
using System.Linq;
using ISaGRAF.Acf.Control;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class VariableUtility
    {
        /// <summary>
        /// The global variable of the resource with that name and data type, or null.
        /// </summary>
        public static IAcfVariable FindGlobalVariable(IAcfResource resource, string dataTypeName, string name)
        {
            return ((IAcfVariableCollectionProvider)resource).Variables.FirstOrDefault(v =>
                string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(v.DataType.Name, dataTypeName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
