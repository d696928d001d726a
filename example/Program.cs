/*
 * Builds a controller project for the single catalog number argument in an empty temp folder,
 * names the controller and adds a DINT variable, saves and closes. It then reopens the project
 * from the same folder and prints the stored settings and variable.
 */
using System;
using System.IO;
using System.Linq;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Types;

namespace Micro800Example
{
    /// <summary>
    /// Creates a controller project for the catalog number on the command line, names the
    /// controller, adds a global variable, closes the solution, opens the project again and prints
    /// both back.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Exactly one argument is accepted; anything else prints the usage line and returns
            // exit code 2.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Micro800Example <catalog number>");
                return 2;
            }

            var solutionPath = Path.Combine(Path.GetTempPath(), "Micro800Example");
            if (Directory.Exists(solutionPath))
            {
                // The recursive delete removes any earlier run's output, so the project is created
                // in an empty folder.
                Directory.Delete(solutionPath, true);
            }
            Directory.CreateDirectory(solutionPath);

            var factory = new CcwMicro800ProjectFactory();
            var solution = new CcwSolution(solutionPath);
            var project = factory.CreateProject(solution, args[0]);
            project.ConfigurationManager.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "Line1", Description = "Filling line" });
            project.CreateVariable(null, "BottleCount", "DINT");
            // Save comes before Close, because Close only raises SolutionClosing to its
            // subscribers.
            project.Save();
            solution.Close();

            // Reopening uses a new CcwSolution over the same folder and the same catalog number.
            solution = new CcwSolution(solutionPath);
            project = factory.OpenProject(solution, args[0]);
            Console.Write(project.ConfigurationManager.GetControllerGeneralSettings());
            var library = (IIsa5Library)project.GetCamProject();
            // Both casts throw InvalidCastException if the objects are not of these types. The
            // variable is looked up in the first resource of the first configuration.
            var globals = (IAcfVariableCollectionProvider)library.Configurations[0].Resources[0];
            // Prints nothing if no variable has that name.
            foreach (var variable in globals.Variables.Where(v => v.Name == "BottleCount"))
            {
                Console.WriteLine("Global variable: {0} : {1}", variable.Name, variable.DataType.Name);
            }
            solution.Close();
            return 0;
        }
    }
}
