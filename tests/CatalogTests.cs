/*
 * Checks the controller catalog from outside. It checks that MEF finds the catalog and that it
 * lists the templated controllers, what each catalog number reports as supported for its model and
 * firmware, and which catalog numbers give an image. It also checks that a template must be a
 * folder under the install path, which metadata source wins when several give a value, and how
 * motion and feedback motion entries are chosen. Most tests go through Find, which builds a new
 * ControllerCatalogProvider on every call. The template test points CCW_INSTALL_PATH at a
 * temporary folder and puts the variable back afterwards.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Catalog;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;
using Xunit;

namespace SELDALOR.AutomationInterface.Micro800.Tests
{
    /// <summary>
    /// The controller catalog, what a controller supports, controller images.
    /// </summary>
    public class CatalogTests
    {
        [Fact]
        public void CatalogFoundThroughMefListsControllersWithTemplate()
        {
            // The container sees only the catalog's own assembly, so the export must come from
            // there. GetExportedValue throws if the IDeviceCatalogProvider contract has no export
            // or more than one.
            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(ControllerCatalogProvider).Assembly)))
            {
                // The catalog list is expected in this exact order, so a change in ordering fails
                // the test as surely as a missing entry.
                var catalog = container.GetExportedValue<IDeviceCatalogProvider>().GetDeviceDetailsOfType<IMicro800Data>().ToList();

                // No template: Micro830WithoutTemplate; no attributes: the plug-in entry.
                Assert.Equal(new[] { Controllers.Micro810, Controllers.Micro810Analog, Controllers.Micro820, Controllers.Micro830, Controllers.Micro830R6, Controllers.Micro850, Controllers.Micro850Simulator, Controllers.Micro870 }, catalog.Select(data => data.CatalogId));
                // Single throws if Micro850 appears twice. The cast gives access to the concrete
                // type's properties.
                var micro850 = (Micro800Data)catalog.Single(data => data.CatalogId == Controllers.Micro850);
                Assert.Equal("Micro850", micro850.ProductFamilyName);
                Assert.Equal(new Version(12, 11), micro850.FirmwareOSRevision);
                Assert.Equal("Micro850 48-point controller, Ethernet", micro850.Description);
                Assert.Equal("28 DC inputs, 20 source outputs, 3 PTO", micro850.AdditionalDescription);
                Assert.Contains("motion", micro850.Keywords);
                // The PTO names must come back in metadata order, not sorted.
                Assert.Equal(new[] { "PTO0", "PTO1", "PTO2" }, micro850.Motion.PTOS.Select(pto => pto.Name));
                Assert.Equal(2, micro850.FBMotion.HSCS.Count);
                Assert.NotNull(micro850.DeviceImage);
            }
        }

        /// <summary>
        /// Firmware majors 2, 6, 8, 11 and 12 split the R7, R8, R10 and R12 gates; the simulator and
        /// the model decide the rest. ProdCode of the 12AWA is "0x70" in the metadata.
        /// </summary>
        [Theory]
        [InlineData(Controllers.Micro810, 2, 111, "Analog")]
        [InlineData(Controllers.Micro810Analog, 2, 112, "")]
        [InlineData(Controllers.Micro820, 12, 200, "Analog Comm Datalog Ethernet Hsc Modbus Protection Recipe RemoteLcd Rtc Sd Usb")]
        [InlineData(Controllers.Micro830, 8, 301, "Comm Hsc Modbus Motion Protection")]
        [InlineData(Controllers.Micro830R6, 6, 300, "Modbus")]
        [InlineData(Controllers.Micro850, 12, 500, "Comm Datalog Ethernet Feedback Hsc Modbus Motion Protection Recipe Sd Usb")]
        [InlineData(Controllers.Micro850Simulator, 12, 510, "Comm")]
        [InlineData(Controllers.Micro870, 11, 700, "Comm Ethernet Hsc Modbus Motion Protection Usb")]
        public void SupportFollowsModelFirmwareAndSimulator(string catalogNumber, int ccwVersion, int productCode, string expected)
        {
            // Each InlineData row gives the expected firmware major, product code and supported
            // features of one catalog number.
            var data = Find(catalogNumber);
            // Each label is paired with one support query, so adding a query here means updating
            // every expected string.
            var rules = new[]
            {
                Tuple.Create("Analog", data.IsEmbeddedAnalogSupported()),
                Tuple.Create("Rtc", data.IsEmbeddedRtcSupported()),
                Tuple.Create("RemoteLcd", data.IsRemoteLcdSupported()),
                Tuple.Create("Comm", data.IsCommunicationAccessSupported()),
                Tuple.Create("Sd", data.IsSdCardSupported()),
                Tuple.Create("Recipe", data.IsRecipeSupported()),
                Tuple.Create("Datalog", data.IsDatalogSupported()),
                Tuple.Create("Ethernet", data.IsEthernetSupported()),
                Tuple.Create("Usb", data.IsUsbSupported()),
                Tuple.Create("Protection", data.IsDataProtectionSupported()),
                Tuple.Create("Hsc", data.IsHscSupported()),
                Tuple.Create("Feedback", data.IsFeedbackMotionSupported()),
                Tuple.Create("Motion", data.IsMotionSupported()),
                Tuple.Create("Modbus", data.IsModbusMappingSupported()),
            };

            // The labels of the true queries are sorted ordinally before joining, so the expected
            // strings must follow that order: "RemoteLcd" comes before "Rtc" because 'e' sorts
            // before 't'. An empty string, as for the Micro810Analog, means no query is true.
            Assert.Equal(expected, string.Join(" ", rules.Where(rule => rule.Item2).Select(rule => rule.Item1).OrderBy(name => name, StringComparer.Ordinal)));
            Assert.Equal(ccwVersion, data.CcwVersion);
            // The expected product codes are decimal, so a ProdCode written in hex such as 0x70
            // must be read as its value, 112.
            Assert.Equal(productCode, data.ProductId.ProductCode);
            // The product identity's revision must mirror the firmware revision in both parts.
            Assert.Equal(data.FirmwareOSRevision.Major, data.ProductId.Revision.MajorRev);
            Assert.Equal(data.FirmwareOSRevision.Minor, data.ProductId.Revision.MinorRev);
        }

        [Fact]
        public void ImageOnlyForMappedCatalogNumberWithImageName()
        {
            var image = ControllerImageProvider.GetControllerImage(Controllers.Micro850);

            Assert.Equal(24, image.Width);
            // An unmapped catalog number gives null rather than an exception.
            Assert.Null(ControllerImageProvider.GetControllerImage("2080-LC99-00XXX"));
            // Mapped to an empty image name.
            Assert.Null(ControllerImageProvider.GetControllerImage(Controllers.Micro850Simulator));
            // A blank catalog number also gives null.
            Assert.Null(ControllerImageProvider.GetControllerImage(" "));
        }

        [Fact]
        public void TemplateMustBeFolderInInstall()
        {
            string installPath = Environment.GetEnvironmentVariable("CCW_INSTALL_PATH");
            // A unique folder name keeps parallel or repeated runs from sharing an install folder.
            string tempInstall = Path.Combine(Path.GetTempPath(), "m800-install-" + Guid.NewGuid().ToString("N"));
            string templates = Path.Combine(tempInstall, "Templates", "ProjectTemplatesCache", "TorvaZa");
            try
            {
                // CreateDirectory also makes the missing parent folders, so this single call
                // builds the whole Templates tree. The entry ends in .zip but is a folder, and
                // folders are what count as templates.
                Directory.CreateDirectory(Path.Combine(templates, "2080-LC10-12QWB_R2.zip"));
                // A real file with a template name must not count, so the R12 Micro820 entry is
                // expected to be left out.
                File.WriteAllText(Path.Combine(templates, "2080-LC20-20QWB_R12.zip"), "a zip file, not a folder");
                // The provider built below reads the install path from this variable.
                Environment.SetEnvironmentVariable("CCW_INSTALL_PATH", tempInstall);

                // Only the controller whose template exists as a folder is listed.
                Assert.Equal(new[] { Controllers.Micro810 }, new ControllerCatalogProvider().GetDeviceDetailsOfType<Micro800Data>().Select(data => data.CatalogId));
            }
            finally
            {
                // The variable is put back even when the assertion fails. If it was unset,
                // installPath is null, and setting null removes the variable again.
                Environment.SetEnvironmentVariable("CCW_INSTALL_PATH", installPath);
                Directory.Delete(tempInstall, true);
            }
        }

        [Fact]
        public void AttributesWinOverCustomFieldsWhichWinOverRawTdb()
        {
            var micro830 = Find(Controllers.Micro830);

            // NumPTO: attribute 2, CustomFields 1, RawTDB 0; NumHSC: CustomFields 4, RawTDB 1.
            Assert.Equal(2, micro830.NumberOfPTOs);
            Assert.Equal(4, micro830.NumberOfHSCs);
            Assert.Equal(4, micro830.NumberOfSTIs);
        }

        [Fact]
        public void MotionEntryListingFirmwareMajorInRevisionExceptionIsSkipped()
        {
            // The first entry for the Micro830 lists 8 and has one PTO; the next one has two.
            Assert.Equal(2, Find(Controllers.Micro830).Motion.PTOS.Count);
            // Its only entry lists "6,7".
            Assert.Null(Find(Controllers.Micro830R6).Motion);
        }

        [Fact]
        public void FeedbackMotionForMicro820FromR8OrForFeedbackHscMode()
        {
            // Micro820 at R12 has no HSC plug-in support; Micro850 lists "Counter,Feedback".
            Assert.NotNull(Find(Controllers.Micro820).FBMotion);
            Assert.NotNull(Find(Controllers.Micro850).FBMotion);
            // Micro870 lists "Counter" only; Micro830 has none.
            Assert.Null(Find(Controllers.Micro870).FBMotion);
            Assert.Null(Find(Controllers.Micro830).FBMotion);
        }

        private static Micro800Data Find(string catalogNumber)
        {
            // Single also proves that each catalog number appears exactly once.
            return new ControllerCatalogProvider().GetDeviceDetailsOfType<Micro800Data>().Single(data => data.CatalogId == catalogNumber);
        }
    }
}
