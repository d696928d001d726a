// Stand-in for the workbench host: the file that stores the controller configuration objects.
using System;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public static class ObjectStore
    {
        /// <summary>
        /// Opens the store at filePath to read it.
        /// </summary>
        public static IObjectStore Open(string filePath)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opens the store at filePath; with create, a new empty store replaces the file.
        /// </summary>
        public static IObjectStore Open(string filePath, bool create)
        {
            throw new NotImplementedException();
        }
    }
}
