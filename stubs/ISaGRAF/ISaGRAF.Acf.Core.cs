// Stand-in for the workbench host: the IEC 61131 engine's core parts.
namespace ISaGRAF.Acf.Core
{
    /// <summary>
    /// A part of the project model that has a name.
    /// </summary>
    public interface IAcfNamedPart
    {
        string Name { get; set; }
    }

    /// <summary>
    /// A part of the project model that carries an attribute word.
    /// </summary>
    public interface IAcfAttributes
    {
        int Attributes { get; set; }
    }

    /// <summary>
    /// What an import reads and how it adds it.
    /// </summary>
    public class AcfCorePortArguments
    {
        public string FilePath { get; set; }

        public bool Recursive { get; set; }

        public bool IsAppend { get; set; }
    }
}
