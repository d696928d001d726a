// Stand-in for the workbench host: the engine's XML import.
using System;
using ISaGRAF.Acf.Core;
using ISaGRAF.Acf.Core.DistributedComponents;

namespace ISaGRAF.Acf.DataImport
{
    public class AcfPortControllerService : IAcfPortControllerService
    {
        public AcfPortControllerService(IServiceProvider services)
        {
        }

        public void Deserialize(object target, AcfCorePortArguments arguments)
        {
            throw new NotImplementedException();
        }
    }
}
