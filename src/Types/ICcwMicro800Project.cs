/*
 * Extends ICcwProject with access to the project's settings through ConfigurationManager, its
 * underlying CAM project and its catalog data. It also covers XML and exchange-file imports,
 * variable creation and deletion, and user-defined structures, arrays and define words.
 */
using System;
using System.Collections.Generic;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Core.Authoring;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Micro800.Types.Variable;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.Micro800.Types
{
    /// <summary>
    /// A Micro800 controller project: its settings, variables, data types and POUs.
    /// </summary>
    public interface ICcwMicro800Project : ICcwProject
    {
        IMicro800ConfigurationManager ConfigurationManager { get; }
        int ProjectVersion { get; }

        IAcfCamProject GetCamProject();
        IMicro800Data GetControllerData();

        void XmlImportController(string filePath);
        void XmlImportDataTypes(string filePath);
        void XmlImportProgram(string filePath, string pouName, ProgramLanguage language);
        void XmlImportUDFB(string filePath, string pouName, ProgramLanguage language);
        /// <summary>
        /// password defaults to null and replaceExistingPous to true, so a call with only a path
        /// passes true.
        /// </summary>
        void ImportPous(string exchangeFilePath, string password = null, bool replaceExistingPous = true);

        /// <summary>
        /// Only pouName, variableName and dataTypeName are required. Program passes a null pouName
        /// and later finds the variable among the first resource's variables. Dimensions are pairs
        /// of uint bounds, and stringSize defaults to 0.
        /// </summary>
        IAIVariable CreateVariable(string pouName, string variableName, string dataTypeName,
            List<Tuple<uint, uint>> dimensions = null, Directions direction = default(Directions), AccessRights accessRight = AccessRights.ReadWrite,
            Modifiers modifiers = default(Modifiers), uint stringSize = 0);
        void DeleteVariable(string pouName, string variableName);

        void CreateStructureType(string structName, List<Tuple<string, string>> fields);
        void CreateArrayType(string name, string dataTypeName, List<Tuple<uint, uint>> dimensions);
        void CreateDefineWord(string name, string equivalent);
    }
}
