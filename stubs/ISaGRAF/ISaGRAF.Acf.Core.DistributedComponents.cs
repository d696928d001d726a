// Stand-in for the workbench host: the IEC 61131 engine's import service.
using ISaGRAF.Acf.Core;

namespace ISaGRAF.Acf.Core.DistributedComponents
{
    /// <summary>
    /// Reads an import file into a target of the project model.
    /// </summary>
    public interface IAcfPortControllerService
    {
        /// <summary>
        /// Reads arguments.FilePath into target: the POU collection of a resource, one POU, or
        /// the project (its data types).
        /// </summary>
        void Deserialize(object target, AcfCorePortArguments arguments);
    }

    public class XmlServiceOption : AcfCorePortArguments
    {
        public bool IsIncludingAnnex { get; set; }

        public bool PreserveIdentity { get; set; }
    }
}
