// Stand-in for the workbench host: opens the engine's project database.
using System;

namespace ISaGRAF.Acf.Core.Authoring
{
    public class Isa5DocumentManagerExpress
    {
        public Isa5DocumentManagerExpress(IServiceProvider services)
        {
        }

        /// <summary>
        /// Reads the project database at path into the project model.
        /// </summary>
        public object Bind(string path)
        {
            throw new NotImplementedException();
        }
    }
}
