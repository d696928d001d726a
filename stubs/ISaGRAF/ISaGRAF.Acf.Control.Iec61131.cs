// Stand-in for the workbench host: the IEC 61131 engine's types and values.
using System.Collections.Generic;
using ISaGRAF.Acf.Core;

namespace ISaGRAF.Acf.Control.Iec61131
{
    public interface IAcfField : IAcfNamedPart
    {
        IAcfDataType DataType { get; set; }

        /// <summary>
        /// The place of the field in its structure, and of its value in a structure value.
        /// </summary>
        int Index { get; }
    }

    public interface IAcfFieldCollectionProvider
    {
        IList<IAcfField> Fields { get; }
    }

    public interface IAcfArrayType : IAcfDataType
    {
        IAcfDataType ElementDataType { get; set; }

        IList<IAcfRange> ArrayDimensions { get; }

        IAcfRange CreateArrayDimension();
    }

    public interface IAcfDefinedWord : IAcfNamedPart
    {
        string Equivalent { get; set; }
    }

    public interface IAcfValue
    {
    }

    public interface IAcfElementaryValue : IAcfValue
    {
        string StringValue { get; set; }
    }

    public interface IAcfValueCollectionProvider
    {
        IList<IAcfValue> Values { get; }
    }
}
