/*
 * Tests that each setting or object written through the configuration managers or the project is
 * really stored. Each test builds a project with TestSolution.Create for one controller catalog
 * number, changes it, then calls Reopen with the same number and asserts only on what the reopened
 * project returns, so values kept only in memory fail. Refused calls are checked with exact
 * exception types, and later reads show they left nothing behind. The private helpers at the end
 * find variables and POUs by exact name, add POUs directly through the engine, and read an axis id
 * from its initial value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Control.Iec61131;
using ISaGRAF.Acf.Core;
using ISaGRAF.ISaGRAF5.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Memory;
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory;
using Xunit;

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// The jobs that work on the project database: memory, download source, motion axes,
    /// variables and user data types, each read back from the database after reopening.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// Both memory values are written on a Micro870, where the 34k reserve is allowed.
        /// </summary>
        [Fact]
        public void MemorySettingsAreKeptInTheProjectDatabase()
        {
            // The using block disposes the solution even when an assertion throws.
            using (var solution = new TestSolution())
            {
                solution.Create(Controllers.Micro870).ConfigurationManager.SetupMemory(
                    new MemorySettings { TempVariableSize = 4096, RMCReserveSpace = RmcReserveSpaceSize.Rmc34k });

                // Settings come from the manager of the reopened project, not from the manager
                // that wrote them.
                var settings = solution.Reopen(Controllers.Micro870).ConfigurationManager.GetMemorySettings();

                Assert.Equal(4096, settings.TempVariableSize);
                Assert.Equal(RmcReserveSpaceSize.Rmc34k, settings.RMCReserveSpace);
            }
        }

        /// <summary>
        /// The same 34k reserve that a Micro870 keeps is refused on a Micro850, while a Micro810
        /// accepts a value but never stores it.
        /// </summary>
        [Fact]
        public void RmcReserveDependsOnTheModel()
        {
            using (var solution = new TestSolution())
            {
                var manager = solution.Create(Controllers.Micro850).ConfigurationManager;
                // The refused call throws, but the manager stays usable: the next SetupMemory on
                // it succeeds.
                Assert.Throws<ArgumentOutOfRangeException>(() => manager.SetupMemory(
                    new MemorySettings { TempVariableSize = 4096, RMCReserveSpace = RmcReserveSpaceSize.Rmc34k }));
                manager.SetupMemory(new MemorySettings { TempVariableSize = 4096, RMCReserveSpace = RmcReserveSpaceSize.NoReserveSpace });
                // NoReserveSpace reads back after reopening, so the earlier refusal did not block
                // the later write.
                Assert.Equal(RmcReserveSpaceSize.NoReserveSpace, solution.Reopen(Controllers.Micro850).ConfigurationManager.GetMemorySettings().RMCReserveSpace);
            }
            // A fresh solution keeps the Micro810 project apart from the Micro850 one.
            using (var solution = new TestSolution())
            {
                // A Micro810 keeps no RMC reserve: it always reads as the default.
                solution.Create(Controllers.Micro810).ConfigurationManager.SetupMemory(
                    new MemorySettings { TempVariableSize = 1024, RMCReserveSpace = RmcReserveSpaceSize.NoReserveSpace });
                var settings = solution.Reopen(Controllers.Micro810).ConfigurationManager.GetMemorySettings();
                Assert.Equal(1024, settings.TempVariableSize);
                // NoReserveSpace was written but the default comes back, while the temp size of
                // 1024 is kept.
                Assert.Equal(RmcReserveSpaceSize.RmcReserveSpaceDefault, settings.RMCReserveSpace);
            }
        }

        [Fact]
        public void DownloadSourceCodeIsKeptInTheProjectDatabase()
        {
            using (var solution = new TestSolution())
            {
                var general = solution.Create(Controllers.Micro850).ConfigurationManager.GeneralConfigurationManager;
                // A new Micro850 project starts with source download off, so the true read at 73
                // can only come from the write.
                Assert.False(general.GetDownloadSourceCodeSetting().IsDownloadSourceCode);
                general.SetupDownloadSourceCodeSetting(new DownloadSourceCodeSettings { IsDownloadSourceCode = true });

                // The general manager is fetched again from the reopened project rather than
                // reused.
                general = solution.Reopen(Controllers.Micro850).ConfigurationManager.GeneralConfigurationManager;

                Assert.True(general.GetDownloadSourceCodeSetting().IsDownloadSourceCode);
            }
        }

        [Fact]
        public void DownloadSourceCodeNeedsVersion12()
        {
            using (var solution = new TestSolution())
            {
                var general = solution.Create(Controllers.Micro870).ConfigurationManager.GeneralConfigurationManager;
                // On a Micro870 both the read and the write throw, so no default false is ever
                // returned.
                Assert.Throws<InvalidOperationException>(() => general.GetDownloadSourceCodeSetting());
                Assert.Throws<InvalidOperationException>(() => general.SetupDownloadSourceCodeSetting(new DownloadSourceCodeSettings { IsDownloadSourceCode = true }));
            }
        }

        [Fact]
        public void MotionAxesAreAddedRenamedAndDeleted()
        {
            using (var solution = new TestSolution())
            {
                var manager = solution.Create(Controllers.Micro850).ConfigurationManager;
                // Ids 0 and 2 are used and id 1 is left free, which the checks at 109 and 110 rely
                // on.
                manager.AddMotionAxis("Axis1", 0);
                manager.AddMotionAxis("Axis2", 2);
                // The rename keeps the axis's id and its place in the globals list.
                manager.ChangeAxisName("Axis2", "Lift");

                var project = solution.Reopen(Controllers.Micro850);
                // The first axis also brings a _MOTION_DIAG global, listed before the axes, which
                // follow in creation order.
                Assert.Equal(new[] { "_MOTION_DIAG", "Axis1", "Lift" }, project.Globals().Select(v => v.Name));
                var lift = Variable(project.Globals(), "Lift");
                Assert.Equal("AXIS_REF", lift.DataType.Name);
                // AxisNo returns the initial value as a string, so "2" shows the renamed axis kept
                // Axis2's id.
                Assert.Equal("2", AxisNo(lift));
                Assert.Equal("0", AxisNo(Variable(project.Globals(), "Axis1")));
                // The attribute word is compared as one whole number, so a change in any of its
                // flags fails here.
                Assert.Equal(32561, ((IAcfAttributes)lift).Attributes);
                Assert.Equal("MOTION_DIAG", Variable(project.Globals(), "_MOTION_DIAG").DataType.Name);

                // The axes came back with the project: their ids and names are taken.
                manager = project.ConfigurationManager;
                // Id 2 is held by Lift, so the add is refused even with a new name.
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis("Axis3", 2));
                // The name Lift is taken, so the add is refused even with the free id 1.
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis("Lift", 1));

                // _MOTION_DIAG stays until the last axis goes.
                manager.DeleteMotionAxis("Axis1");
                project = solution.Reopen(Controllers.Micro850);
                Assert.Equal(new[] { "_MOTION_DIAG", "Lift" }, project.Globals().Select(v => v.Name));
                project.ConfigurationManager.DeleteMotionAxis("Lift");
                // Deleting the last axis leaves no globals at all: _MOTION_DIAG goes with it.
                Assert.Empty(solution.Reopen(Controllers.Micro850).Globals());
            }
        }

        [Fact]
        public void MotionAxisNamesAndIdsAreChecked()
        {
            using (var solution = new TestSolution())
            {
                var manager = solution.Create(Controllers.Micro850).ConfigurationManager;
                // xUnit's Assert.Throws matches the exact type, so an empty name must raise
                // ArgumentNullException, not plain ArgumentException.
                Assert.Throws<ArgumentNullException>(() => manager.AddMotionAxis("", 0));
                // 41 characters is refused while 40 is accepted at 134, so 40 is the longest
                // allowed name.
                Assert.Throws<ArgumentOutOfRangeException>(() => manager.AddMotionAxis(new string('A', 41), 0));
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis("1Axis", 0));
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis("Axis__1", 0));
                // Id 3 is refused while 0 to 2 are accepted elsewhere in this class.
                Assert.Throws<ArgumentOutOfRangeException>(() => manager.AddMotionAxis("Axis1", 3));

                // A used name or id, and a rename to a bad name, leave the first axis alone.
                manager.AddMotionAxis(new string('A', 40), 1);
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis(new string('A', 40), 0));
                Assert.Throws<ArgumentException>(() => manager.AddMotionAxis("Axis2", 1));
                // A rename to a name with a space is refused, and 138 shows the old name is kept.
                Assert.Throws<ArgumentException>(() => manager.ChangeAxisName(new string('A', 40), "Axis 2"));
                // Only the 40-character axis and _MOTION_DIAG remain, in that order, so no failed
                // call added anything.
                Assert.Equal(new[] { "_MOTION_DIAG", new string('A', 40) }, solution.Reopen(Controllers.Micro850).Globals().Select(v => v.Name));
            }
            using (var solution = new TestSolution())
            {
                // Motion excluded for the firmware revision.
                var project = solution.Create(Controllers.Micro830R6);
                // On this controller the add is refused, and 145 shows _MOTION_DIAG was not
                // created either.
                Assert.Throws<ArgumentException>(() => project.ConfigurationManager.AddMotionAxis("Axis1", 0));
                Assert.Empty(project.Globals());
            }
        }

        [Fact]
        public void VariablesAreCreatedAndDeleted()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                AddPou(project, false, "Main");
                AddPou(project, true, "Counter");
                // A null POU name makes the variable global; the lower-case "int" reads back as
                // INT, and the two ranges become dimensions 0..9 and 1..3.
                project.CreateVariable(null, "Speed", "int", new List<Tuple<uint, uint>> { Tuple.Create(0u, 9u), Tuple.Create(1u, 3u) },
                    accessRight: AccessRights.ReadOnly);
                // "main" finds the POU named "Main", so the POU lookup ignores case.
                var label = project.CreateVariable("main", "Label", "STRING", direction: Directions.Input, stringSize: 20);
                // With no stringSize the string reads back with length 80 (see 177).
                project.CreateVariable("Main", "Other", "STRING");
                // "counter" resolves to the function block added as "Counter", and it reads back
                // under that name.
                project.CreateVariable("Main", "Cnt", "counter");
                project.CreateVariable(null, "Temp", "BOOL");
                // "temp" deletes "Temp", so after reopening only Speed is global.
                project.DeleteVariable(null, "temp");
                // The returned object already reports the size before any reopen.
                Assert.Equal(20, label.StringSize);

                project = solution.Reopen(Controllers.Micro850);

                var speed = (IIsa5Variable)Variable(project.Globals(), "Speed");
                Assert.Single(project.Globals());
                Assert.Equal("INT", speed.DataType.Name);
                Assert.Equal(AccessRights.ReadOnly, speed.AccessRights);
                Assert.Equal(new[] { "0..9", "1..3" }, speed.Dimensions.Select(d => d.Lower + ".." + d.Upper));
                var main = Pou(project, "Main");
                // Local variables keep their creation order, which the index checks at 175 to 178
                // rely on.
                Assert.Equal(new[] { "Label", "Other", "Cnt" }, main.Variables.Select(v => v.Name));
                Assert.Equal(Directions.Input, main.Variables[0].Kind);
                Assert.Equal(20, ((IAcfStringType)main.Variables[0].DataType).Length);
                Assert.Equal(80, ((IAcfStringType)main.Variables[1].DataType).Length);
                Assert.Equal("Counter", main.Variables[2].DataType.Name);
            }
        }

        /// <summary>
        /// Retain is written on both models, but only the Micro820 keeps it; on the Micro850 it
        /// reads back as None and nothing throws.
        /// </summary>
        [Theory]
        [InlineData(Controllers.Micro820, Modifiers.Retain)]
        [InlineData(Controllers.Micro850, Modifiers.None)]
        public void ModifiersAreKeptOnMicro810And820Only(string catalogNumber, Modifiers expected)
        {
            using (var solution = new TestSolution())
            {
                solution.Create(catalogNumber).CreateVariable(null, "Total", "DINT", modifiers: Modifiers.Retain);
                Assert.Equal(expected, Variable(solution.Reopen(catalogNumber).Globals(), "Total").Modifier);
            }
        }

        [Fact]
        public void BadVariablesAreRefusedAndNothingHalfMadeIsLeft()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                AddPou(project, false, "Main");
                project.CreateVariable(null, "Speed", "INT");
                // A range whose lower bound equals its upper bound, 3..3, is refused at 208.
                var bounds = new List<Tuple<uint, uint>> { Tuple.Create(3u, 3u) };

                Assert.Throws<ArgumentException>(() => project.CreateVariable(null, "", "INT"));
                Assert.Throws<ArgumentException>(() => project.CreateVariable(null, "Level", "NoSuchType"));
                Assert.Throws<ArgumentException>(() => project.CreateVariable("NoSuchPou", "Level", "INT"));
                Assert.Throws<ArgumentException>(() => project.DeleteVariable("NoSuchPou", "Level"));
                Assert.Throws<ArgumentException>(() => project.CreateVariable(null, "Level", "INT", bounds));
                // The engine refuses these after the variable has joined its scope.
                Assert.Throws<ArgumentException>(() => project.CreateVariable(null, "2Level", "INT"));
                // "speed" clashes with the existing "Speed" even though case and type differ.
                Assert.Throws<ArgumentException>(() => project.CreateVariable(null, "speed", "REAL"));
                // A string size of 256 is out of range, while 20 was accepted in the test above.
                Assert.Throws<ArgumentOutOfRangeException>(() => project.CreateVariable("Main", "Text", "STRING", stringSize: 256));

                // Speed is still INT, so the clashing REAL call did not replace it.
                Assert.Equal("INT", Variable(project.Globals(), "Speed").DataType.Name);
                Assert.Single(project.Globals());
                // Main has no variables, so the refused Text left nothing behind.
                Assert.Empty(Pou(project, "Main").Variables);
            }
        }

        [Fact]
        public void UserDataTypesAreKeptInTheProjectDatabase()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                // Field types are found regardless of case: "dint" reads back as DINT.
                project.CreateStructureType("Point", new List<Tuple<string, string>> { Tuple.Create("X", "REAL"), Tuple.Create("Y", "dint") });
                // The element type "point" resolves to the structure Point created just before, so
                // the order of these calls matters.
                project.CreateArrayType("Path", "point", new List<Tuple<uint, uint>> { Tuple.Create(1u, 8u) });
                project.CreateDefineWord("MAX_POINTS", "8");

                var library = solution.Reopen(Controllers.Micro850).Library();

                // The type is cast to IIsa5DefinitionType to reach its Fields.
                var point = (IIsa5DefinitionType)library.DataTypes.Single(t => t.Name == "Point");
                Assert.Equal(new[] { "X:REAL", "Y:DINT" }, point.Fields.Select(f => f.Name + ":" + f.DataType.Name));
                var path = (IAcfArrayType)library.DataTypes.Single(t => t.Name == "Path");
                Assert.Equal("Point", path.ElementDataType.Name);
                Assert.Equal(1u, path.ArrayDimensions.Single().Lower);
                Assert.Equal(8u, path.ArrayDimensions.Single().Upper);
                Assert.Equal("8", library.DefinedWords.Single(w => w.Name == "MAX_POINTS").Equivalent);
            }
        }

        [Fact]
        public void HalfMadeDataTypesAreRolledBack()
        {
            using (var solution = new TestSolution())
            {
                var project = solution.Create(Controllers.Micro850);
                // The count from the new project is compared after reopening (258), so any type
                // left by a failed call shows up.
                var typeCount = project.Library().DataTypes.Count;

                // The bad type is in the second field, after a valid X, so this checks that a
                // partly built structure is not kept; the exception here is
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => project.CreateStructureType("Point",
                    new List<Tuple<string, string>> { Tuple.Create("X", "REAL"), Tuple.Create("Y", "NoSuchType") }));
                // AXIS_REF already exists; 259 checks that its first field is still AxisNo, so it
                // was not overwritten.
                Assert.Throws<ArgumentException>(() => project.CreateStructureType("AXIS_REF", null));
                Assert.Throws<InvalidOperationException>(() => project.CreateArrayType("Path", "NoSuchType", new List<Tuple<uint, uint>>()));
                // A range with lower 5 above upper 2 is refused.
                Assert.Throws<ArgumentException>(() => project.CreateArrayType("Path", "INT", new List<Tuple<uint, uint>> { Tuple.Create(5u, 2u) }));
                // A name with a space is refused as a defined word, and 260 shows none was stored.
                Assert.Throws<ArgumentException>(() => project.CreateDefineWord("MAX POINTS", "8"));

                var library = solution.Reopen(Controllers.Micro850).Library();
                Assert.Equal(typeCount, library.DataTypes.Count);
                Assert.Equal("AxisNo", ((IIsa5DefinitionType)library.DataTypes.Single(t => t.Name == "AXIS_REF")).Fields[0].Name);
                Assert.Empty(library.DefinedWords);
            }
        }

        private static IAcfVariable Variable(IEnumerable<IAcfVariable> variables, string name)
        {
            // Single throws when no variable or more than one has exactly this name, so each use
            // also checks the name is unique (the match is case-sensitive).
            return variables.Single(v => v.Name == name);
        }

        private static AcfVariableScope Pou(ICcwMicro800Project project, string name)
        {
            // The resource is cast to reach its POU collection, and the found POU is cast to
            // AcfVariableScope so its Variables can be read.
            return (AcfVariableScope)((IAcfPouCollectionProvider)project.Resource()).Pous.Single(p => p.Name == name);
        }

        /// <summary>
        /// Adds a POU through the engine, as an import would.
        /// </summary>
        private static void AddPou(ICcwMicro800Project project, bool functionBlock, string name)
        {
            var pous = (IAcfPouCollectionProvider)project.Resource();
            var pou = functionBlock ? pous.CreateFunctionBlock() : pous.CreateProgram();
            // The name is set before Add, so the collection only ever receives a named POU.
            pou.Name = name;
            pous.Pous.Add(pou);
        }

        private static string AxisNo(IAcfVariable axis)
        {
            // The AxisNo field is found by name in the axis's data type, and its index picks the
            // matching entry in the initial values; for Lift this yields "2".
            var field = ((IAcfFieldCollectionProvider)axis.DataType).Fields.Single(f => f.Name == "AxisNo");
            var value = ((IAcfValueCollectionProvider)axis.InitialValue).Values[field.Index];
            return ((IAcfElementaryValue)value).StringValue;
        }
    }
}
