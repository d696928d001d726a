// Stand-in for the workbench host: the workbench shell and its output window.
using System;

namespace ISaGRAF.Acf.Core.Shell
{
    public interface IAcfShell : IServiceProvider
    {
    }

    /// <summary>
    /// Where the engine writes its messages.
    /// </summary>
    public interface IAcfOutput
    {
    }

    /// <summary>
    /// The shell gives the services of the container it is made with.
    /// </summary>
    public class AcfShell : IAcfShell
    {
        private readonly IServiceProvider _services;

        public AcfShell(IServiceProvider services)
        {
            _services = services;
        }

        public object GetService(Type serviceType)
        {
            return _services.GetService(serviceType);
        }
    }
}
