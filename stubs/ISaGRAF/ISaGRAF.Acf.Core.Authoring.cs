// Stand-in for the workbench host: the IEC 61131 engine's project documents.
namespace ISaGRAF.Acf.Core.Authoring
{
    /// <summary>
    /// A controller project opened from its project database.
    /// </summary>
    public interface IAcfCamProject
    {
    }

    /// <summary>
    /// An open document of the engine.
    /// </summary>
    public interface IAcfDocument
    {
        bool IsClosed { get; }

        void Save();

        void Close();
    }
}
