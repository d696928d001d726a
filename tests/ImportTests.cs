/*
 * Tests for importing XML files and exchange files into a Micro850 controller project. Each test
 * creates a project in a temporary solution, runs the imports, then reopens it, so the assertions
 * read what was saved rather than what is held in memory. The helpers build paths to the data
 * files, list the POUs of the project's resource, format variables as name:type:kind strings, and
 * read a POU body from the saved project database. Body reads a file on disk, so it only sees
 * changes after Reopen has closed the solution, which saves the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800.Types;
using Xunit;

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// The imports of XML files and exchange files (tests/Data), each read back from the project
    /// after reopening.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void XmlImportsBringTypesAndPousIntoTheProject()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                project.XmlImportDataTypes(Data("Types.xml"));
                project.XmlImportController(Data("Controller.xml"));
                // The name and language given here show up below as
                // "Tally:Program:StructuredText", so the imported program takes the name and
                // language from the call.
                project.XmlImportProgram(Data("Program.xml"), "Tally", ProgramLanguage.StructuredText);
                project.XmlImportUDFB(Data("Block.xml"), "Flip", ProgramLanguage.FunctionBlockDiagram);

                project = solution.Reopen(Controllers.Micro850);

                // The cast to IIsa5DefinitionType is what gives access to Fields; Single throws if
                // Point is missing or appears twice.
                var point = (IIsa5DefinitionType)project.Library().DataTypes.Single(t => t.Name == "Point");
                Assert.Equal(new[] { "X:REAL", "Y:REAL" }, point.Fields.Select(f => f.Name + ":" + f.DataType.Name));
                var pous = Pous(project);
                // Assert.Equal compares the sequences in order, so the order of POUs in the
                // resource is checked as well as their names.
                Assert.Equal(new[] { "Main:Program:LadderDiagram", "Ramp:FunctionBlock:StructuredText", "Tally:Program:StructuredText", "Flip:FunctionBlock:FunctionBlockDiagram" },
                    pous.Select(p => p.Name + ":" + p.Kind + ":" + ((IIsa5Pou)p).Language));
                // The indices follow the order asserted above: pous[0] is Main, whose Target
                // variable uses the imported Point type.
                Assert.Equal(new[] { "Target:Point:Var", "Ramp1:Ramp:Var" }, Variables(pous[0]));
                Assert.Equal(new[] { "Step:INT:Input", "Value:INT:Output" }, Variables(pous[1]));
                Assert.Equal(new[] { "Count:DINT:Var" }, Variables(pous[2]));
                Assert.Equal(new[] { "In:BOOL:Input", "Out:BOOL:Output" }, Variables(pous[3]));
                // Body takes the solution and a name rather than the POU, because it reads the
                // Body element from the saved database file.
                Assert.Equal(new[] { "Ramp1(Step := 2);", "Value := Value + Step;", "Count := Count + 1;", "Out := NOT In;" },
                    pous.Select(p => Body(solution, p.Name)));
            }
        }

        [Fact]
        public void ExchangeImportReplacesPousWhereTheFlagSays()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                project.XmlImportProgram(Data("Program.xml"), "Main", ProgramLanguage.StructuredText);

                // With replaceExistingPous false, the existing Main keeps its Count variable and
                // only Blink is added.
                project.ImportPous(Data("Exchange.xml"), replaceExistingPous: false);
                project = solution.Reopen(Controllers.Micro850);
                Assert.Equal(new[] { "Main", "Blink" }, Pous(project).Select(p => p.Name));
                Assert.Equal(new[] { "Count:DINT:Var" }, Variables(Pous(project)[0]));

                // The flag is left at its default here, and the checks after reopening show Main
                // replaced by the file's version with Total and a new body, so the default
                // replaces existing POUs.
                project.ImportPous(Data("Exchange.xml"));
                project = solution.Reopen(Controllers.Micro850);
                // Blink is imported a second time from the same file, yet it still appears only
                // once.
                Assert.Equal(new[] { "Main:Program", "Blink:FunctionBlock" }, Pous(project).Select(p => p.Name + ":" + p.Kind));
                Assert.Equal(new[] { "Total:DINT:Var" }, Variables(Pous(project)[0]));
                Assert.Equal("Total := 0;", Body(solution, "Main"));
            }
        }

        /// <summary>
        /// A refused import takes back all it read, so the project is saved as it was before.
        /// </summary>
        [Fact]
        public void RefusedImportsLeaveTheProjectAsItWas()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                var types = project.Library().DataTypes.Count;
                // Blink is created first, so the controller import of Exchange.xml runs into a
                // name that is already in use.
                project.XmlImportUDFB(Data("Block.xml"), "Blink", ProgramLanguage.FunctionBlockDiagram);
                // Main is new and read before Blink, whose name is already used.
                Assert.Throws<ArgumentException>(() => project.XmlImportController(Data("Exchange.xml")));
                project.XmlImportProgram(Data("Program.xml"), "Main", ProgramLanguage.StructuredText);
                // The new Main names the type Point, which the project lacks.
                Assert.Throws<InvalidDataException>(() => project.ImportPous(Data("Controller.xml")));
                // Point is added once here, so the second import of the same file is refused as a
                // duplicate.
                project.XmlImportDataTypes(Data("Types.xml"));
                Assert.Throws<ArgumentException>(() => project.XmlImportDataTypes(Data("Types.xml")));

                project = solution.Reopen(Controllers.Micro850);

                // The type count rises by exactly one, from the first Types.xml import; neither
                // refused import leaves anything behind.
                Assert.Equal(types + 1, project.Library().DataTypes.Count);
                Assert.Equal(new[] { "Blink", "Main" }, Pous(project).Select(p => p.Name));
                Assert.Equal(new[] { "In:BOOL:Input", "Out:BOOL:Output" }, Variables(Pous(project)[0]));
                // Main still has Count from Program.xml, so the refused ImportPous replaced
                // nothing.
                Assert.Equal(new[] { "Count:DINT:Var" }, Variables(Pous(project)[1]));
            }
        }

        [Fact]
        public void ExchangeFilePasswordIsChecked()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                Assert.Throws<UnauthorizedAccessException>(() => project.ImportPous(Data("Protected.xml")));
                // The second attempt differs from the accepted password only in letter case, so
                // the check is case-sensitive; the Assert.Empty below shows that neither failure
                // added a POU.
                Assert.Throws<UnauthorizedAccessException>(() => project.ImportPous(Data("Protected.xml"), "secret1"));
                Assert.Empty(Pous(project));

                project.ImportPous(Data("Protected.xml"), "Secret1");

                Assert.Equal("Guard", Pous(solution.Reopen(Controllers.Micro850)).Single().Name);
            }
        }

        private static string Data(string fileName)
        {
            // Data files are looked up under the test assembly's base directory, so tests/Data
            // must be copied to the build output.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", fileName);
        }

        private static IList<IAcfPou> Pous(ICcwMicro800Project project)
        {
            return ((IAcfPouCollectionProvider)project.Resource()).Pous;
        }

        private static IEnumerable<string> Variables(IAcfPou pou)
        {
            // Each variable is formatted like "Count:DINT:Var"; the cast to AcfVariableScope is
            // what gives access to a POU's variables.
            return ((AcfVariableScope)pou).Variables.Select(v => v.Name + ":" + v.DataType.Name + ":" + v.Kind);
        }

        /// <summary>
        /// A POU's code as the saved project database holds it; the engine interfaces do not show it.
        /// </summary>
        private static string Body(TestSolution solution, string pouName)
        {
            // The .mdb file is parsed as XML, so this fails if the saved database is not XML.
            var database = XDocument.Load(Path.Combine(solution.ControllerFolder, "PrjLibrary.mdb"));
            // Single throws if no Pou, or more than one, has this name; a Pou without a Body
            // element yields null.
            return (string)database.Descendants("Pou").Single(p => (string)p.Attribute("name") == pouName).Element("Body");
        }
    }
}
