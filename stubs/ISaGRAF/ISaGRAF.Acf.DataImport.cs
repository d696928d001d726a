// Stand-in for the workbench host: the engine's XML import. Its files, and the exchange files of
// ISaGRAF.Workbench.ExchangeImportExport.Internal, are plain XML of the stand-in's own, made of
// the project database's elements (Isa5ProjectDatabase):
//
// <Import password="...">                    root of any name; password: exchange files only,
//                                            optional, the SHA-256 of its UTF-8 text as hex
//   <Structure name="Point">                 data types, as in the project database
//     <Field name="X" type="REAL"/>
//   </Structure>
//   <Pou name="Ramp" kind="FunctionBlock" language="StructuredText">
//     <Variable name="Step" type="INT" kind="Input" init="1"/>
//     <Body>the POU's code</Body>
//   </Pou>
// </Import>
//
// Into the project go the file's data types; into a POU collection, its POUs; into one POU, the
// variables and body of the file's only POU (the POU keeps its own name, kind and language).
// A variable's type is a data type of the project or a function block of the resource, the
// file's own POUs among them. An import that throws leaves the list it reads into as it was.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Core;
using ISaGRAF.Acf.Core.DistributedComponents;
using ISaGRAF.ISaGRAF5.Model;

namespace ISaGRAF.Acf.DataImport
{
    /// <summary>
    /// Reads an import file into one POU, a POU collection or the project's data types.
    /// </summary>
    public class AcfPortControllerService : IAcfPortControllerService
    {
        public AcfPortControllerService(IServiceProvider services)
        {
        }

        public void Deserialize(object target, AcfCorePortArguments arguments)
        {
            var root = Isa5ImportFile.Load(arguments.FilePath);
            var pou = target as Isa5Pou;
            var pous = target as IAcfPouCollectionProvider;
            var project = target as Isa5Project;
            if (pou != null)
            {
                var element = root.Element("Pou");
                Isa5ImportFile.AllOrNothing(pou.Variables, () => Isa5ProjectDatabase.ReadVariables(pou, element));
                pou.Body = (string)element.Element("Body");
            }
            else if (pous != null)
            {
                Isa5ImportFile.AllOrNothing(pous.Pous, () => Isa5ImportFile.ImportPous(pous, root, null));
            }
            else if (project != null)
            {
                Isa5ImportFile.AllOrNothing(project.DataTypes, () => Isa5ProjectDatabase.ReadTypes(project, root));
            }
            else
            {
                throw new ArgumentException("The XML import cannot read into " + target, "target");
            }
        }
    }

    /// <summary>
    /// The reading of an import or exchange file.
    /// </summary>
    internal static class Isa5ImportFile
    {
        public static XElement Load(string path)
        {
            return XDocument.Load(path).Root;
        }

        /// <summary>
        /// Reads the file's POUs into the resource. Without a mapping every POU is read and a taken
        /// name is refused; with one, only the mapped POUs are read, and a POU of the same name is
        /// replaced where the mapping is true and kept where it is false.
        /// </summary>
        public static void ImportPous(IAcfPouCollectionProvider target, XElement root, IDictionary<string, bool> mapping)
        {
            var read = new List<XElement>();
            foreach (var element in root.Elements("Pou"))
            {
                var name = (string)element.Attribute("name");
                var replace = false;
                if (mapping != null && !mapping.TryGetValue(name, out replace))
                {
                    continue;
                }
                var old = target.Pous.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (old != null && mapping != null)
                {
                    if (!replace)
                    {
                        continue;
                    }
                    target.Pous.Remove(old);
                }
                read.Add(element);
            }
            Isa5ProjectDatabase.ReadPous(target, read);
        }

        /// <summary>
        /// Runs the read; when it throws, the list gets back the items it held before.
        /// </summary>
        public static void AllOrNothing<T>(IList<T> list, Action read)
        {
            var before = list.ToList();
            try
            {
                read();
            }
            catch
            {
                list.Clear();
                foreach (var item in before)
                {
                    list.Add(item);
                }
                throw;
            }
        }
    }
}
