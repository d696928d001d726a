// Stand-in for the workbench host: the IEC 61131 engine's enums that the library's public API
// shares with the engine.
namespace ISaGRAF.Acf
{
    public enum AccessRights
    {
        ReadWrite,
        ReadOnly
    }

    public enum Directions
    {
        Var,
        Input,
        Output
    }

    public enum Modifiers
    {
        None,
        Retain
    }

    public enum ProgramLanguage
    {
        StructuredText,
        LadderDiagram,
        FunctionBlockDiagram
    }

    public enum AcfPouKind
    {
        Program,
        FunctionBlock
    }

    public static class AcfReadWriteAccess
    {
        public const AccessRights Full = AccessRights.ReadWrite;
    }

    public static class AcfVariableKind
    {
        public const Directions Direct = Directions.Var;
    }
}
