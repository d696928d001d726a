// Stand-in for the workbench host: the IEC 61131 engine's library, configuration, resource and
// POU.
using System.Collections.Generic;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Control.Iec61131;
using ISaGRAF.Acf.Control.Network;

namespace ISaGRAF.ISaGRAF5.Control.Iec61131
{
    public interface IIsa5Library : IAcfConfigurationCollectionProvider, IAcfDataTypeCollectionProvider
    {
        IList<IAcfDeviceInfo> DeviceInfos { get; }

        IList<IAcfDefinedWord> DefinedWords { get; }

        IAcfDataType CreateStructureType();

        IAcfArrayType CreateArrayType();

        IAcfDefinedWord CreateDefinedWord();
    }

    public interface IIsa5Configuration : IAcfConfiguration
    {
    }

    public interface IIsa5Resource : IAcfResource
    {
        bool IsEmbeddingSource { get; set; }

        int OnlineMemoryVariable { get; set; }
    }

    public interface IIsa5Pou : IAcfPou
    {
        ProgramLanguage Language { get; set; }
    }

    /// <summary>
    /// A structure type.
    /// </summary>
    public interface IIsa5DefinitionType : IAcfDataType, IAcfFieldCollectionProvider
    {
        IAcfField CreateField();
    }
}
