// Stand-in for the workbench host: the catalog of the workbench's composable parts.
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;

namespace ISaGRAF.Acf.ComponentModel.Composition.Hosting
{
    public static class AcfCatalogSettingsUtils
    {
        public static AcfCompositionCatalogsFactory CreateDefaultCompositionCatalogsFactory()
        {
            return new AcfCompositionCatalogsFactory();
        }
    }

    /// <summary>
    /// Builds the catalog of the workbench's own parts (this assembly) and of the add-in
    /// assemblies in a folder.
    /// </summary>
    public class AcfCompositionCatalogsFactory
    {
        public ComposablePartCatalog CreateCatalog(string addinFolder)
        {
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(AcfCompositionCatalogsFactory).Assembly));
            if (Directory.Exists(addinFolder))
            {
                catalog.Catalogs.Add(new DirectoryCatalog(addinFolder));
            }
            return catalog;
        }
    }
}
