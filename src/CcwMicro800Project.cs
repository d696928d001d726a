/*
 * Represents a Micro800 controller project that sits on two stores: a configuration file handled
 * by a configuration manager, and a CAM project database opened through a single static
 * `Cam5Resource` shared by all instances. The CAM project, the configuration manager and the
 * default-configuration provider are each created lazily on first use and then cached. Import and
 * authoring methods (XML, exchange files, variables, structures, arrays, defined words) work on
 * the project library or on the first resource of its first configuration. Most creation methods
 * add a new object to its collection first, then fill it in, and remove it again if any step
 * throws. `Save` and `OnSolutionClose` write both stores back, and closing also closes the CAM
 * document.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using System.IO;
using System.Linq;

using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using ISaGRAF.ISaGRAF5.DeviceManagement;
using ISaGRAF.Acf.Control.Network;
using ISaGRAF.Acf.Core;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.Acf.Core.DistributedComponents;
using ISaGRAF.Acf.Control.Iec61131;

using SELDALOR.AutomationInterface.Micro800.Configuration;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Micro800.Types.Variable;
using SELDALOR.AutomationInterface.Micro800.Utilities;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.CCWShellUtilities;
using ISaGRAF.ISaGRAF5.Control;

namespace SELDALOR.AutomationInterface.Micro800
{
    internal class CcwMicro800Project : CcwProjectBase, ICcwMicro800Project, ICcwProject, IMicro800DataProvider, IAamProxy, IAcfCamProjectProvider
    {
        /// <summary>
        /// Device name that `CreateVariable` skips, matched case-insensitively, when it looks for
        /// the controller target among the library's device infos.
        /// </summary>
        private const string _simulator = "SIMULATOR";

        private ISaGRAF.Acf.Core.Authoring.IAcfCamProject _camProject;
        /// <summary>
        /// Static, so every project instance shares this one resource for opening CAM projects and
        /// getting importers.
        /// </summary>
        private static readonly Cam5Resource _cam5Resource = new Cam5Resource();


        private Micro800ConfigurationManager _configurationManager;
        private IMicro800DefaultConfigurationProvider _defaultConfigurationProvider;

        internal CcwMicro800Project(ICcwSolution solution, IMicro800Data micro800Data, Guid projGuid)
            : base(solution, projGuid)
        {
            Micro800Data = micro800Data;
            // Reading the property creates and caches `_configurationManager` here, so
            // `CreateConfigurationFile` and `LoadConfiguration` can use the field directly later;
            // the cast back succeeds because the getter always builds a
            // `Micro800ConfigurationManager`.
            var mgr = this.ConfigurationManager as Micro800ConfigurationManager;
            if (mgr != null)
            {
                mgr.Micro800DataProvider = this;
            }
        }

        private IMicro800DefaultConfigurationProvider DefaultConfigurationProvider
        {
            get
            {
                return _defaultConfigurationProvider ??
                  (_defaultConfigurationProvider = new Micro800DefaultConfigurationProvider());
            }
        }

        /// <summary>
        /// Opens the project database at `ProjectDatabasePath` on the first call and returns that
        /// same object on later calls, so the path is read only once.
        /// </summary>
        public IAcfCamProject GetCamProject()
        {
            return _camProject ?? (_camProject = _cam5Resource.GetCamProject(this.ProjectDatabasePath));
        }
        /// <summary>
        /// Only saves what is already open: the CAM document is saved only if it was loaded and has
        /// not been closed, so `Save` never opens the database itself.
        /// </summary>
        public override void Save()
        {
            if (_configurationManager != null)
            {
                _configurationManager.Save(ConfigFilePath);
            }

            var doc = _camProject as IAcfDocument;
            if (doc != null && !doc.IsClosed)
            {
                doc.Save();
            }
        }

        public IMicro800Data GetControllerData()
        {
            return Micro800Data;
        }

        /// <summary>
        /// Replaces the configuration file from scratch: it deletes any existing file, loads the
        /// default objects for this controller's data into the manager, and writes them out.
        /// </summary>
        internal void CreateConfigurationFile()
        {
            if (File.Exists(ConfigFilePath))
            {
                File.Delete(ConfigFilePath);
            }

            var targetDefs = this.DefaultConfigurationProvider.GetDefaultConfigObjects(Micro800Data);
            _configurationManager.SetObjects(targetDefs);
            _configurationManager.Save(ConfigFilePath);
        }

        /// <summary>
        /// Throws `FileNotFoundException` if the file is missing; otherwise it loads the controller
        /// defaults into the manager before reading the file for the given device.
        /// </summary>
        internal void LoadConfiguration(string deviceName)
        {
            if (File.Exists(ConfigFilePath) == false)
            {
                throw new System.IO.FileNotFoundException(ConfigFilePath + " does not exist.");
            }

            var targetDefs = this.DefaultConfigurationProvider.GetDefaultConfigObjects(Micro800Data);
            _configurationManager.SetObjects(targetDefs);
            _configurationManager.Load(ConfigFilePath, deviceName);
        }

        /// <summary>
        /// Saves the configuration and the open CAM document, then closes that document; after
        /// this, the `IsClosed` check in `Save` keeps the closed document from being saved again.
        /// </summary>
        protected override void OnSolutionClose()
        {
            if (_configurationManager != null)
            {
                _configurationManager.Save(ConfigFilePath);
            }

            var doc = _camProject as IAcfDocument;
            if (doc != null && !doc.IsClosed)
            {
                doc.Save();
                doc.Close();
            }
        }

        private string ProjectPath
        {
            get
            {
                return Path.Combine(this.Solution.SolutionPath, ControllerProjectConstants.FolderName);
            }
        }

        private string ConfigFilePath
        {
            get
            {
                // The folder name is joined twice, so with a solution path S and folder name F the
                // result is S\F\F\<ConfigFileName>, while the database sits at S\F\<ProjMdbFile>.
                return Path.Combine(this.ProjectPath, ControllerProjectConstants.FolderName, ControllerProjectConstants.ConfigFileName);
            }
        }

        private string ProjectDatabasePath
        {
            get
            {
                return Path.Combine(this.ProjectPath, ControllerProjectConstants.ProjMdbFile);
            }
        }

        /// <summary>
        /// Recomputed on every access: it takes resource 0 of configuration 0 in the CAM library,
        /// so the project must have at least one configuration with at least one resource.
        /// </summary>
        private IAcfResource AcfResource
        {
            get
            {
                var acfLibrary = GetCamProject() as IIsa5Library;

                // There should be a configuration
                var config = acfLibrary.Configurations[0];

                return config.Resources[0];
            }
        }
        public sealed override string ProjectName { get; set; }
        public sealed override string ProjectFolderName { get; set; }
        public sealed override string ProjectFileName { get; set; }
        public override bool IsBuildInCCW { get { return true; } }
    
        /// <summary>
        /// Set only by the constructor and never changed afterwards; `ProjectVersion` allows for it
        /// being null.
        /// </summary>
        private IMicro800Data Micro800Data { get; set; }

        /// <summary>
        /// Import the controller configuration and all the Pous from a XML file.
        /// </summary>
        /// <param name="filePath"></param>
        public void XmlImportController(string filePath)
        {
            // Deserializes into the resource's POU collection without recursion and keeps the
            // identities stored in the file.
            IAcfPortControllerService importService = _cam5Resource.GetXmlDataImporter();
            var xmlServiceOption = new XmlServiceOption()
            {
                IsIncludingAnnex = false, //this isn't supported for now.
                Recursive = false,
                PreserveIdentity = true,
            };

            var pouCollectionProvider = this.AcfResource as IAcfPouCollectionProvider;
            xmlServiceOption.FilePath = filePath;
            importService.Deserialize(pouCollectionProvider, xmlServiceOption);
        }

        /// <summary>
        /// Import the data types from a XML file.
        /// </summary>
        /// <param name="filePath"></param>
        public void XmlImportDataTypes(string filePath)
        {
            IAcfPortControllerService importService = _cam5Resource.GetXmlDataImporter();
            // Unlike the POU imports, this targets the whole CAM project, not the resource; it
            // recurses and appends to the existing content.
            var portArgs = new AcfCorePortArguments();
            portArgs.Recursive = true;
            portArgs.IsAppend = true;
            portArgs.FilePath = filePath;

            var project = GetCamProject();
            importService.Deserialize(project, portArgs);
        }

        /// <summary>
        /// Import a program from an XML file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="pouName"></param>
        /// <param name="language"></param>
        public void XmlImportProgram(string filePath, string pouName, ProgramLanguage language)
        {
            IAcfPortControllerService importService = _cam5Resource.GetXmlDataImporter();

            var xmlServiceOption = new XmlServiceOption()
            {
                IsIncludingAnnex = false, //this isn't supported for now.
                Recursive = false,
                PreserveIdentity = true,
            };

            // Creates an empty program POU with the given name and language and adds it to the
            // resource first, so the XML is then deserialized into that new POU.
            var acfResourceAsAcfPouCollectionProvider = this.AcfResource as IAcfPouCollectionProvider;
            var pou = (IIsa5Pou)acfResourceAsAcfPouCollectionProvider.CreateProgram();
            pou.Name = pouName;
            pou.Language = language;
            acfResourceAsAcfPouCollectionProvider.Pous.Add(pou);

            xmlServiceOption.FilePath = filePath;
            importService.Deserialize(pou, xmlServiceOption);
        }

        /// <summary>
        /// Import a UDFB from an XML file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="pouName"></param>
        /// <param name="language"></param>
        public void XmlImportUDFB(string filePath, string pouName, ProgramLanguage language)
        {
            IAcfPortControllerService importService = _cam5Resource.GetXmlDataImporter();

            var xmlServiceOption = new XmlServiceOption()
            {
                IsIncludingAnnex = false, //this isn't supported for now.
                Recursive = false,
                PreserveIdentity = true,
            };

            var acfResourceAsAcfPouCollectionProvider = this.AcfResource as IAcfPouCollectionProvider;
            // Same flow as `XmlImportProgram`, except that the new POU is created as a function
            // block.
            var pou = (IIsa5Pou)acfResourceAsAcfPouCollectionProvider.CreateFunctionBlock();
            pou.Name = pouName;
            pou.Language = language;
            acfResourceAsAcfPouCollectionProvider.Pous.Add(pou);

            xmlServiceOption.FilePath = filePath;
            importService.Deserialize(pou, xmlServiceOption);
        }

        /// <summary>
        /// Import the Pous from an exchange file.
        /// </summary>
        /// <param name="exchangeFilePath"></param>
        /// <param name="password"></param>
        /// <param name="replaceExistingPous"></param>
        public void ImportPous(string exchangeFilePath, string password = null, bool replaceExistingPous = true)
        {
            var importExportService = _cam5Resource.GetExchangeImporter();

            // Maps every POU name listed in the exchange file to the same replace flag; a name
            // listed twice would make `ToDictionary` throw `ArgumentException`.
            var importMapping = password == null
                ? importExportService.GetPouList(exchangeFilePath).ToDictionary(x => x, x => replaceExistingPous)
                : importExportService.GetPouList(exchangeFilePath, new UserNameSecurityToken("Anonymous", password)).ToDictionary(x => x, x => replaceExistingPous);

            // Only a null password skips the token, so an empty string is still sent as the
            // password of the "Anonymous" user token; listing and importing use the same
            // credential choice.
            if (password == null)
                importExportService.ImportPous(exchangeFilePath, AcfResource as IAcfPouCollectionProvider, importMapping);
            else
                importExportService.ImportPous(exchangeFilePath, AcfResource as IAcfPouCollectionProvider, importMapping, new UserNameSecurityToken("Anonymous", password));
        }


        /// <summary>
        /// Checks the inputs in this order: variable name, data type name, the type's existence,
        /// then the dimensions. It then picks a scope, adds a new variable, and configures it
        /// through an `AIVariable` wrapper, which it returns.
        /// </summary>
        public IAIVariable CreateVariable(string pouName, string variableName, string dataTypeName, 
            List<Tuple<uint, uint>> dimensions = null, Directions direction = default(Directions), AccessRights accessRight = AccessRights.ReadWrite, 
            Modifiers modifiers = default(Modifiers), uint stringSize = 0)
        {
            var acfLibrary = GetCamProject() as IIsa5Library;

            if (String.IsNullOrEmpty(variableName))
            {
                throw new ArgumentException("Variable name cannot be empty.");
            }

            if (String.IsNullOrEmpty(dataTypeName))
            {
                throw new ArgumentException("Data type name name cannot be empty.");
            }

            // Variables for Micro800 can only be created in controller level or Pou level.
            // 1. Get the controller target
            IIsa5Target controller = acfLibrary.DeviceInfos
                .FirstOrDefault(di => !string.Equals(di.Name, _simulator, StringComparison.OrdinalIgnoreCase)) as IIsa5Target;

            // check that data type exists in either in the project or in the controller
            if (acfLibrary.DataTypes.FirstOrDefault(dt => string.Equals(dt.Name, dataTypeName, StringComparison.OrdinalIgnoreCase)) == null)
            {
                // A type name not found among the library's data types is also accepted if it
                // matches, case-insensitively, a function block POU of the controller target found
                // above.
                if ((from p in controller.Pous
                    where p.Kind == AcfPouKind.FunctionBlock
                    select p).FirstOrDefault(f => string.Equals(f.Name, dataTypeName, StringComparison.OrdinalIgnoreCase)) == null)
                    throw new ArgumentException("Invalid data type name: " + dataTypeName);
            }

            //make sure the  lower boundary of a dimension must be smaller than the upper boundary
            if (dimensions != null)
            {
                // Each tuple is a (lower, upper) pair: (0, 9) passes, while (5, 5) and (9, 0) are
                // rejected.
                if (dimensions.Any(t => t.Item1 >= t.Item2))
                {
                    throw new ArgumentException("A dimension's lower boundary must be smaller than the upper boundary.");
                }
            }

            // 2. Get the acf variables base on the infos.
            IAcfPouCollectionProvider provideGlobalPou = AcfResource as IAcfPouCollectionProvider;
            IAcfPou pou = null;
            if (!String.IsNullOrEmpty(pouName))
            {
                pou = provideGlobalPou.Pous.FirstOrDefault(p => String.Compare(p.Name, pouName, StringComparison.OrdinalIgnoreCase)==0 );
                if (pou == null)
                {
                    throw new ArgumentException("The POU: " + pouName + " is not found.");
                }
            }

            // A named POU uses that POU's own variables; an empty or null `pouName` puts the
            // variable at resource (controller) level.
            AcfVariableScope scope = pou!=null? pou as AcfVariableScope : AcfResource as AcfVariableScope;
            var variables = scope.Variables;

            IAcfVariable variable = null;
            try
            {
                // 3. Create acf variable.
                variable = scope.CreateVariable();
                // The variable is in the collection before its properties are set, so a failure in
                // any setter reaches the catch, which removes it again.
                variables.Add(variable);

                // 4. Create CCW variable
                var ccwVar = new AIVariable(variable, acfLibrary)
                {
                    Name = variableName,
                    DataType = dataTypeName,
                    AccessRights = accessRight,
                    Directions = direction,
                    StringSize = (int) stringSize,
                    Dimensions = dimensions
                };

                //only Micro810 and Micro820 has modifier.
                if (this.GetControllerData().IsMicro810() || this.GetControllerData().IsMicro820())
                {
                    // The modifiers argument is silently ignored for other controller types.
                    ccwVar.Modifiers = modifiers;
                }

                // 5. return the CCW variable
                return ccwVar;
            }
            catch (Exception)
            {
                // Undoes the `Add` above so a failed creation leaves no unnamed variable behind;
                // the original exception is then rethrown.
                variables.Remove(variable);
                throw;
            }
        }

        /// <summary>
        /// Uses the same scope rules as `CreateVariable`. An unknown POU throws, but an unknown
        /// variable name does nothing; only the first case-insensitive match is removed.
        /// </summary>
        public void DeleteVariable(string pouName, string variableName)
        { 
            AcfVariableScope varScope;
            if (!String.IsNullOrEmpty(pouName))
            {
                var pouProvider = AcfResource as IAcfPouCollectionProvider;
                var pouCollection = pouProvider.Pous;
                var pouFound = pouCollection.FirstOrDefault(p => String.Compare(p.Name, pouName, StringComparison.OrdinalIgnoreCase)==0);
                if (pouFound != null)
                {
                    varScope = pouFound as AcfVariableScope;
                }
                else
                {
                    throw new ArgumentException("The Pou: " + pouName + " is not existed.");
                }
            }
            else
            {
                varScope = AcfResource as AcfVariableScope;
            }

            var collection = varScope.Variables;
            var found = collection.FirstOrDefault(va => string.Equals(va.Name, variableName, StringComparison.OrdinalIgnoreCase));
            if (found != null)
            {
                collection.Remove(found);
            }
        }

        /// <summary>
        /// Adds the new structure to the library before naming it, so the catch can remove it. A
        /// null `fields` list leaves an empty structure in place.
        /// </summary>
        public void CreateStructureType(string structName, List<Tuple<string, string>> fields)
        {
            // 1. Get the acf data type infos
            IIsa5Library acfLibrary = GetCamProject() as IIsa5Library;

            IIsa5DefinitionType newDataType = null;
            try
            {
                newDataType = acfLibrary.CreateStructureType() as IIsa5DefinitionType;
                acfLibrary.DataTypes.Add(newDataType);
                newDataType.Name = structName;

                // Add field members to the structure if there is.
                if (fields == null)
                {
                    return;
                }

                foreach (Tuple<string, string> f in fields)
                {
                    var field = newDataType.CreateField();
                    field.Name = f.Item1;
                    // `First` throws `InvalidOperationException` when no library type matches the
                    // field's type name, which removes the whole structure, including fields added
                    // before it.
                    field.DataType = acfLibrary.DataTypes.First(dt => String.Compare(dt.Name, f.Item2, StringComparison.OrdinalIgnoreCase) == 0);
                    newDataType.Fields.Add(field);
                }
            }
            catch (Exception)
            {
                acfLibrary.DataTypes.Remove(newDataType);
                throw;
            }
        }

        /// <summary>
        /// Adds the array type, names it and sets its element type. Each given (lower, upper) pair
        /// becomes one dimension, and the bounds are copied as given.
        /// </summary>
        public void CreateArrayType(string name, string dataTypeName, List<Tuple<uint,uint>> dimensions)
        {
            // 1. Get the acf data type infos
            var acfLibrary = GetCamProject() as IIsa5Library;

            IAcfArrayType newDataType = null;
            try
            {
                // 2. Create array type data.
                newDataType = acfLibrary.CreateArrayType();
                acfLibrary.DataTypes.Add(newDataType);

                //name
                newDataType.Name = name;

                //element data type
                newDataType.ElementDataType = acfLibrary.DataTypes.First(dt => String.Compare(dt.Name, dataTypeName, StringComparison.OrdinalIgnoreCase) == 0);

                // Add the dimensions to the array if there are.
                if (dimensions.Any())
                {
                    newDataType.ArrayDimensions.Clear();
                    foreach (var d in dimensions)
                    {
                        var dimension = newDataType.CreateArrayDimension();
                        dimension.Lower = d.Item1;
                        dimension.Upper = d.Item2;
                        newDataType.ArrayDimensions.Add(dimension);
                    }
                }
            }
            catch (Exception)
            {
                acfLibrary.DataTypes.Remove(newDataType);
                throw;
            }
        }

        /// <summary>
        /// Adds the defined word before setting its name and replacement text, and removes it again
        /// if either assignment throws.
        /// </summary>
        public void CreateDefineWord(string name, string equivalent)
        {
            // 1. Get the acf data type infos
            var acfLibrary = GetCamProject() as IIsa5Library;

            IAcfDefinedWord newDefined = null;
            try
            {
                // 2. Create the defined word.
                newDefined = acfLibrary.CreateDefinedWord();
                acfLibrary.DefinedWords.Add(newDefined);
                newDefined.Name = name;
                newDefined.Equivalent = equivalent;
            }
            catch (Exception)
            {
                acfLibrary.DefinedWords.Remove(newDefined);
                throw;
            }
        }

        /// <summary>
        /// Creates the manager on first access, passing this project, and caches it; the
        /// constructor reads this property so that the field is set early.
        /// </summary>
        public IMicro800ConfigurationManager ConfigurationManager
        {
            get
            {
                return (_configurationManager ??
                        (_configurationManager = new Micro800ConfigurationManager(this)));
            }
        }

        /// <summary>
        /// Returns the controller data's CCW version, or 0 when no controller data was supplied.
        /// </summary>
        public int ProjectVersion
        {
            get
            {
                if (this.Micro800Data != null)
                {
                    return this.Micro800Data.CcwVersion;
                }
                return 0;
            }
        }
    }
}
