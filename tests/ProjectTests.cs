/*
 * Tests for creating, saving, reopening and closing Micro800 controller projects through
 * CcwMicro800ProjectFactory, each in the temporary folder of a TestSolution. Creation is checked
 * by the files left in the controller folder, which depend on the model: the stored configuration
 * objects must match the default provider's set, and a Micro810 gets no Modbus map. Save and close
 * are checked by opening the same folder again and reading settings and variables back.
 * StoredObjects reads the configuration objects out of the persist.ccwx store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800.Configuration;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Types;
using Xunit;

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// Create, open, save and close a controller project through the start.
    /// </summary>
    public class ProjectTests
    {
        [Fact]
        public void CreateProjectCopiesTemplateAndWritesDefaultConfiguration()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro820);

                Assert.True(File.Exists(Path.Combine(solution.FolderPath, "Controller", "Controller.acfproj")));
                Assert.True(File.Exists(Path.Combine(solution.ControllerFolder, "PrjLibrary.mdb")));
                var defaults = new Micro800DefaultConfigurationProvider().GetDefaultConfigObjects(project.GetControllerData());
                // The GUIDs are sorted on both sides, so the order in the store does not matter,
                // but every default object must be stored and no extra object may be.
                Assert.Equal(defaults.Select(o => o.GetGuid()).OrderBy(g => g), StoredObjects(solution, "Micro820").Select(o => o.GetGuid()).OrderBy(g => g));
                Assert.True(File.Exists(Path.Combine(solution.ControllerFolder, "MbSrvConf.xml")));
                // The DLG and RCP file names come from the managers for the Micro820 model instead
                // of being written out here.
                Assert.True(File.Exists(Path.Combine(solution.ControllerFolder, new DLG_Manager(new DLGRCP_Config(), "Micro820").DATA_XML_FILE)));
                Assert.True(File.Exists(Path.Combine(solution.ControllerFolder, new RCP_Manager(new DLGRCP_Config(), "Micro820").DATA_XML_FILE)));
            }
        }

        [Fact]
        public void ModelWithoutSerialPortGetsNoModbusMap()
        {
            using (var solution = new TestSolution())
            {
                solution.Create(Controllers.Micro810);

                Assert.True(File.Exists(Path.Combine(solution.ControllerFolder, "persist.ccwx")));
                Assert.False(File.Exists(Path.Combine(solution.ControllerFolder, "MbSrvConf.xml")));
                // Except leaves any file name other than the two listed, so the controller folder
                // must hold nothing else.
                Assert.Empty(Directory.GetFiles(solution.ControllerFolder).Select(Path.GetFileName)
                    .Except(new[] { "persist.ccwx", "PrjLibrary.mdb" }));
            }
        }

        [Fact]
        public void UnknownCatalogNumberIsRefused()
        {
            using (var solution = new TestSolution())
            {
                Assert.Throws<ArgumentException>(() => solution.Create("2080-LC99-00XXX"));
                Assert.Throws<ArgumentException>(() => solution.Create(Controllers.Micro830WithoutTemplate));
                // Both refused creations must leave no Controller folder behind, so a failed
                // creation leaves no partly made project.
                Assert.False(Directory.Exists(Path.Combine(solution.FolderPath, "Controller")));
            }
        }

        [Fact]
        public void SaveWritesSettingsAndVariablesThatAnotherOpeningReads()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                project.ConfigurationManager.SetupControllerInfo(new ControllerGeneralSettings { ControllerName = "Line1", Description = "Filling" });
                // Passing null as the first argument creates the variable among the globals, as
                // the check on Globals below shows.
                project.CreateVariable(null, "Speed", "INT");
                project.Save();

                // The first project stays open: only Save can have written the files.
                var opened = new CcwMicro800ProjectFactory().OpenProject(new CcwSolution(solution.FolderPath), Controllers.Micro850);

                var settings = opened.ConfigurationManager.GetControllerGeneralSettings();
                Assert.Equal("Line1", settings.ControllerName);
                Assert.Equal("Filling", settings.Description);
                Assert.Contains(opened.Globals(), v => v.Name == "Speed");
                Assert.Equal(12, opened.ProjectVersion);
            }
        }

        [Fact]
        public void ClosingTheSolutionSavesAndClosesTheProjectDatabase()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro830);
                project.CreateVariable(null, "Speed", "INT");
                // The engine document is kept from before reopening, so its IsClosed flag can show
                // that closing the solution closed it.
                var document = (IAcfDocument)project.GetCamProject();

                var reopened = solution.Reopen(Controllers.Micro830);

                Assert.True(document.IsClosed);
                // Speed was never saved explicitly; it is still there because closing the solution
                // saves the project.
                Assert.Contains(reopened.Globals(), v => v.Name == "Speed" && v.DataType.Name == "INT");
            }
        }

        [Fact]
        public void OpeningAFolderWithoutConfigurationFails()
        {
            using (var solution = new TestSolution())
            {
                // The new solution folder holds no controller project, and opening it throws
                // FileNotFoundException instead of creating one.
                Assert.Throws<FileNotFoundException>(() => new CcwMicro800ProjectFactory().OpenProject(new CcwSolution(solution.FolderPath), Controllers.Micro850));
            }
        }

        private static ICIPConfigObject[] StoredObjects(TestSolution solution, string controllerName)
        {
            using (var store = ObjectStore.Open(Path.Combine(solution.ControllerFolder, "persist.ccwx")))
            {
                // OfType drops any stored object that is not an ICIPConfigObject, and ToArray
                // reads everything before the using block disposes the store.
                return store.Read(controllerName, true, false).OfType<ICIPConfigObject>().ToArray();
            }
        }
    }
}
