using System;
using System.Collections.Generic;
using ISaGRAF.Acf;

namespace SELDALOR.AutomationInterface.Micro800.Types.Variable
{
    /// <summary>
    /// A variable of the controller project, global or in a POU.
    /// </summary>
    public interface IAIVariable
    {
        string Name { get; set; }
        AccessRights AccessRights { get; set; }
        Directions Directions { get; set; }
        Modifiers Modifiers { get; set; }
        string DataType { get; set; }
        int StringSize { get; set; }
        List<Tuple<uint, uint>> Dimensions { set; }
    }
}
