// Stand-in for the workbench host: the IEC 61131 engine's project model.
using System.Collections.Generic;
using ISaGRAF.Acf.Control.Iec61131;
using ISaGRAF.Acf.Core;

namespace ISaGRAF.Acf.Control
{
    public interface IAcfDataType : IAcfNamedPart
    {
    }

    /// <summary>
    /// A STRING type; each variable of this type has its own length.
    /// </summary>
    public interface IAcfStringType : IAcfDataType
    {
        int Length { get; set; }
    }

    /// <summary>
    /// The bounds of one array dimension.
    /// </summary>
    public interface IAcfRange
    {
        uint Lower { get; set; }

        uint Upper { get; set; }
    }

    public interface IAcfVariable : IAcfNamedPart
    {
        AccessRights AccessRights { get; set; }

        Directions Kind { get; set; }

        Modifiers Modifier { get; set; }

        IAcfDataType DataType { get; set; }

        /// <summary>
        /// The initial value; for a structure it holds one value per field.
        /// </summary>
        IAcfValue InitialValue { get; }
    }

    public interface IAcfVariableCollectionProvider
    {
        IList<IAcfVariable> Variables { get; }

        /// <summary>
        /// Creates a variable of this scope; it joins the scope when added to Variables.
        /// </summary>
        IAcfVariable CreateVariable();
    }

    /// <summary>
    /// A resource or a POU: a place that holds variables.
    /// </summary>
    public abstract class AcfVariableScope : IAcfVariableCollectionProvider
    {
        public abstract IList<IAcfVariable> Variables { get; }

        public abstract IAcfVariable CreateVariable();
    }

    public interface IAcfPou : IAcfNamedPart
    {
        AcfPouKind Kind { get; }
    }

    public interface IAcfPouCollectionProvider
    {
        IList<IAcfPou> Pous { get; }

        IAcfPou CreateProgram();

        IAcfPou CreateFunctionBlock();
    }

    public interface IAcfResource : IAcfNamedPart
    {
    }

    public interface IAcfResourceCollectionProvider
    {
        IList<IAcfResource> Resources { get; }
    }

    public interface IAcfConfiguration : IAcfNamedPart, IAcfResourceCollectionProvider
    {
    }

    public interface IAcfConfigurationCollectionProvider
    {
        IList<IAcfConfiguration> Configurations { get; }
    }

    public interface IAcfDataTypeCollectionProvider
    {
        IList<IAcfDataType> DataTypes { get; }
    }
}
