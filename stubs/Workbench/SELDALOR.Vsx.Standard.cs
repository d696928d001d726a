// Stand-in for the workbench host: the component model that hands out the workbench's parts.
using System.ComponentModel.Composition.Hosting;

namespace SELDALOR.Vsx.Standard
{
    public interface IAcfComponentModel
    {
        ExportProvider DefaultExportProvider { get; }
    }

    public class AcfComponentModel : IAcfComponentModel
    {
        public AcfComponentModel(CompositionContainer container)
        {
            DefaultExportProvider = container;
        }

        public ExportProvider DefaultExportProvider { get; private set; }
    }
}
