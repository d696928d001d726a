/*
 * Resolves a catalog number to a Micro800Data entry. CreateProject then copies that controller's
 * template folder from the install into the solution's Controller folder and calls
 * CreateConfigurationFile. OpenProject builds the project over the existing folder and calls
 * LoadConfiguration. Both name the project from ControllerProjectConstants.
 */
using System;
using System.IO;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Catalog;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Micro800.Utilities;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.Micro800
{
    /// <summary>
    /// The start of the library: creates or opens the controller project of a solution for a
    /// controller of the catalog, known by its catalog number.
    /// </summary>
    public class CcwMicro800ProjectFactory
    {
        private readonly ControllerCatalogProvider _catalogProvider = new ControllerCatalogProvider();

        /// <summary>
        /// Copies the controller's project template into the solution and writes the controller's
        /// default configuration beside it.
        /// </summary>
        public ICcwMicro800Project CreateProject(ICcwSolution solution, string catalogNumber)
        {
            var controllerData = FindController(catalogNumber);
            // When CCW_INSTALL_PATH is unset, the install path is empty, so this path stays
            // relative and resolves against the process's current directory.
            var templatePath = Path.Combine(ControllerProjectUtils.GetCcwInstallPath(), ControllerProjectConstants.CcwTemplatePath, controllerData.TemplateFile);
            // Same-named files already in the target are overwritten; other files there are left
            // in place.
            CopyFolder(new DirectoryInfo(templatePath), Path.Combine(solution.SolutionPath, ControllerProjectConstants.FolderName));

            var project = NewProject(solution, controllerData);
            // Called only after the whole template tree has been copied.
            project.CreateConfigurationFile();
            return project;
        }

        /// <summary>
        /// Opens the controller project of the solution and loads the configuration saved in it.
        /// </summary>
        public ICcwMicro800Project OpenProject(ICcwSolution solution, string catalogNumber)
        {
            var controllerData = FindController(catalogNumber);
            // Nothing is copied here; the project is built over whatever the solution's Controller
            // folder already holds.
            var project = NewProject(solution, controllerData);
            project.LoadConfiguration(controllerData.DefaultAssignedName);
            return project;
        }

        private Micro800Data FindController(string catalogNumber)
        {
            // Only Micro800Data entries count, matched case-insensitively, so "abc" finds "ABC"; a
            // repeated number yields the first entry.
            var controllerData = _catalogProvider.GetControllerCatalogDetails().OfType<Micro800Data>()
                .FirstOrDefault(data => string.Equals(data.CatalogId, catalogNumber, StringComparison.OrdinalIgnoreCase));
            // An unknown number fails here, before any folder is created or copied.
            if (controllerData == null)
            {
                throw new ArgumentException("No controller with a project template has the catalog number: " + catalogNumber, "catalogNumber");
            }
            return controllerData;
        }

        private static CcwMicro800Project NewProject(ICcwSolution solution, Micro800Data controllerData)
        {
            // Each call draws a new Guid, so opening one solution twice gives two different
            // ProjectGuid values.
            return new CcwMicro800Project(solution, controllerData, Guid.NewGuid())
            {
                ProjectName = ControllerProjectConstants.FolderName,
                ProjectFolderName = ControllerProjectConstants.FolderName,
                ProjectFileName = ControllerProjectConstants.ProjFileName
            };
        }

        private static void CopyFolder(DirectoryInfo source, string targetPath)
        {
            Directory.CreateDirectory(targetPath);
            // GetFiles throws if the template folder does not exist.
            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(targetPath, file.Name), true);
            }
            foreach (var folder in source.GetDirectories())
            {
                // Recursing per subfolder reproduces the template's whole folder tree under the
                // target.
                CopyFolder(folder, Path.Combine(targetPath, folder.Name));
            }
        }
    }
}
