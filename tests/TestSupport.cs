using System;
using System.Collections.Generic;
using System.IO;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Types;
using Xunit;

// The library keeps one engine environment for all projects, and some tests change the
// install path setting, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// Catalog numbers of the controllers in the stand-in workbench's metadata.
    /// </summary>
    internal static class Controllers
    {
        public const string Micro810 = "2080-LC10-12QWB";
        public const string Micro810Analog = "2080-LC10-12AWA";
        public const string Micro820 = "2080-LC20-20QWB";
        public const string Micro830 = "2080-LC30-24QWB";
        public const string Micro830R6 = "2080-LC30-10QVB";
        public const string Micro830WithoutTemplate = "2080-LC30-48QWB";
        public const string Micro850 = "2080-LC50-48QWB";
        public const string Micro850Simulator = "2080-LC50-48QWB-SIM";
        public const string Micro870 = "2080-LC70-24QBB";
    }

    /// <summary>
    /// A solution in a new temporary folder, with its controller project made or opened through
    /// the library's start. Disposing closes the solution and deletes the folder.
    /// </summary>
    internal sealed class TestSolution : IDisposable
    {
        private readonly CcwMicro800ProjectFactory _factory = new CcwMicro800ProjectFactory();

        public TestSolution()
        {
            FolderPath = Path.Combine(Path.GetTempPath(), "m800-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(FolderPath);
            Solution = new CcwSolution(FolderPath);
        }

        public string FolderPath { get; private set; }

        public CcwSolution Solution { get; private set; }

        public string ControllerFolder
        {
            get { return Path.Combine(FolderPath, "Controller", "Controller"); }
        }

        public ICcwMicro800Project Create(string catalogNumber)
        {
            return _factory.CreateProject(Solution, catalogNumber);
        }

        /// <summary>
        /// Closes the solution, which saves its project, and opens the project again in a new
        /// solution on the same folder.
        /// </summary>
        public ICcwMicro800Project Reopen(string catalogNumber)
        {
            Solution.Close();
            Solution = new CcwSolution(FolderPath);
            return _factory.OpenProject(Solution, catalogNumber);
        }

        public void Dispose()
        {
            Solution.Close();
            Directory.Delete(FolderPath, true);
        }
    }

    /// <summary>
    /// The engine project of a controller project, as the tests look at it.
    /// </summary>
    internal static class EngineProject
    {
        public static IIsa5Library Library(this ICcwMicro800Project project)
        {
            return (IIsa5Library)project.GetCamProject();
        }

        /// <summary>
        /// The one resource of the project, which holds the global variables and the POUs.
        /// </summary>
        public static IAcfResource Resource(this ICcwMicro800Project project)
        {
            return project.Library().Configurations[0].Resources[0];
        }

        public static IList<IAcfVariable> Globals(this ICcwMicro800Project project)
        {
            return ((IAcfVariableCollectionProvider)project.Resource()).Variables;
        }
    }
}
