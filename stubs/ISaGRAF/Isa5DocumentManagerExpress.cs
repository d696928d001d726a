// Stand-in for the workbench host: opens the engine's project database.
using System;
using ISaGRAF.ISaGRAF5.Model;

namespace ISaGRAF.Acf.Core.Authoring
{
    public class Isa5DocumentManagerExpress
    {
        public Isa5DocumentManagerExpress(IServiceProvider services)
        {
        }

        /// <summary>
        /// Reads the project database at path (the format is in Isa5ProjectDatabase.cs) into the
        /// project model; the model's Save writes it back there.
        /// </summary>
        public object Bind(string path)
        {
            return Isa5ProjectDatabase.Read(path);
        }
    }
}
