// Stand-in for the workbench host: the engine's project database file (PrjLibrary.mdb), which
// here is plain XML:
//
// <Library>
//   <Elementary name="BOOL"/>                      elementary type
//   <String name="STRING" length="80"/>            STRING and its default length
//   <Structure name="AXIS_REF">                    structure type, fields in index order
//     <Field name="AxisNo" type="UINT"/>
//   </Structure>
//   <Array name="TEN" type="INT" dims="0..9 1..2"/>
//   <Word name="MAX" value="10"/>                  defined word
//   <Device name="Micro850" sm="8192" resource="Micro850"/>   SM: temporary variable size
//   <Configuration name="...">
//     <Resource name="..." embedSource="false" rmc="10240">     rmc: OnlineMemoryVariable
//       <Variable name="X" type="INT" access="ReadOnly" kind="Var" modifier="Retain"
//                 attributes="0" length="20" dims="0..9" init="5">
//         <Init index="0" init="3"/>               a structure's initial value, per field index
//       </Variable>
//       <Pou name="Main" kind="Program" language="StructuredText">
//         <Variable .../>
//         <Body>the POU's code</Body>
//       </Pou>
//     </Resource>
//   </Configuration>
// </Library>
//
// Attributes left out take their defaults (first enum member, 0, false, no dimensions).
// A variable's type is a data type of the library or a function block of its resource.
// The XML imports (ISaGRAF.Acf.DataImport) read their files' types, POUs and variables with the
// same readers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Control.Iec61131;
using ISaGRAF.Acf.Core;
using ISaGRAF.ISaGRAF5.Control.Iec61131;

namespace ISaGRAF.ISaGRAF5.Model
{
    internal static class Isa5ProjectDatabase
    {
        public static Isa5Project Read(string path)
        {
            XElement root;
            using (var stream = File.OpenRead(LocalPath(path)))
            {
                root = XDocument.Load(stream).Root;
            }

            var project = new Isa5Project(path);
            ReadTypes(project, root);
            foreach (var word in root.Elements("Word"))
            {
                var definedWord = project.CreateDefinedWord();
                project.DefinedWords.Add(definedWord);
                definedWord.Name = (string)word.Attribute("name");
                definedWord.Equivalent = (string)word.Attribute("value");
            }
            foreach (var device in root.Elements("Device"))
            {
                project.DeviceInfos.Add(new Isa5Target(project)
                {
                    Name = (string)device.Attribute("name"),
                    SM = (int?)device.Attribute("sm") ?? 0,
                    ResourceName = (string)device.Attribute("resource")
                });
            }
            foreach (var configElement in root.Elements("Configuration"))
            {
                var configuration = new Isa5Configuration(project) { Name = (string)configElement.Attribute("name") };
                project.Configurations.Add(configuration);
                foreach (var resourceElement in configElement.Elements("Resource"))
                {
                    configuration.Resources.Add(ReadResource(configuration, resourceElement));
                }
            }
            return project;
        }

        public static void Write(Isa5Project project, string path)
        {
            var root = new XElement("Library");
            foreach (var type in project.DataTypes)
            {
                root.Add(WriteType(type));
            }
            foreach (var word in project.DefinedWords)
            {
                root.Add(new XElement("Word", new XAttribute("name", word.Name), Optional("value", word.Equivalent)));
            }
            foreach (var device in project.DeviceInfos.OfType<Isa5Target>())
            {
                root.Add(new XElement("Device", new XAttribute("name", device.Name), new XAttribute("sm", device.SM),
                    Optional("resource", device.ResourceName)));
            }
            foreach (var configuration in project.Configurations)
            {
                root.Add(new XElement("Configuration", new XAttribute("name", configuration.Name),
                    configuration.Resources.OfType<Isa5Resource>().Select(WriteResource)));
            }

            using (var stream = File.Create(LocalPath(path)))
            {
                new XDocument(root).Save(stream);
            }
        }

        /// <summary>
        /// The code joins paths with backslashes; elsewhere than on Windows they are slashes.
        /// </summary>
        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static void ReadTypes(Isa5Project project, XElement root)
        {
            // All types get their names first, so that fields and elements may name any of them.
            var read = new List<KeyValuePair<XElement, IAcfDataType>>();
            foreach (var element in root.Elements())
            {
                IAcfDataType type;
                switch (element.Name.LocalName)
                {
                    case "Elementary": type = new Isa5ElementaryType(project); break;
                    case "String": type = new Isa5StringType(project) { Length = (int?)element.Attribute("length") ?? Isa5StringType.DefaultLength }; break;
                    case "Structure": type = project.CreateStructureType(); break;
                    case "Array": type = project.CreateArrayType(); break;
                    default: continue;
                }
                project.DataTypes.Add(type);
                type.Name = (string)element.Attribute("name");
                read.Add(new KeyValuePair<XElement, IAcfDataType>(element, type));
            }

            foreach (var pair in read)
            {
                var structure = pair.Value as IIsa5DefinitionType;
                if (structure != null)
                {
                    foreach (var fieldElement in pair.Key.Elements("Field"))
                    {
                        var field = structure.CreateField();
                        field.Name = (string)fieldElement.Attribute("name");
                        field.DataType = FindType(project, null, (string)fieldElement.Attribute("type"));
                        structure.Fields.Add(field);
                    }
                }
                var array = pair.Value as IAcfArrayType;
                if (array != null)
                {
                    array.ElementDataType = FindType(project, null, (string)pair.Key.Attribute("type"));
                    foreach (var range in ReadRanges(pair.Key))
                    {
                        array.ArrayDimensions.Add(range);
                    }
                }
            }
        }

        private static XElement WriteType(IAcfDataType type)
        {
            var name = new XAttribute("name", type.Name);
            var stringType = type as IAcfStringType;
            if (stringType != null)
            {
                return new XElement("String", name, new XAttribute("length", stringType.Length));
            }
            var structure = type as IIsa5DefinitionType;
            if (structure != null)
            {
                return new XElement("Structure", name, structure.Fields.Select(f =>
                    new XElement("Field", new XAttribute("name", f.Name), new XAttribute("type", f.DataType.Name))));
            }
            var array = type as IAcfArrayType;
            if (array != null)
            {
                return new XElement("Array", name, new XAttribute("type", array.ElementDataType.Name), Ranges(array.ArrayDimensions));
            }
            return new XElement("Elementary", name);
        }

        private static Isa5Resource ReadResource(Isa5Configuration configuration, XElement element)
        {
            var resource = new Isa5Resource(configuration)
            {
                Name = (string)element.Attribute("name"),
                IsEmbeddingSource = (bool?)element.Attribute("embedSource") ?? false,
                OnlineMemoryVariable = (int?)element.Attribute("rmc") ?? 0
            };

            // The POUs come first, so that variables may be instances of function blocks.
            ReadPous(resource, element.Elements("Pou"));
            ReadVariables(resource, element);
            return resource;
        }

        /// <summary>
        /// Adds the POUs of the Pou elements to the resource: all POUs are made before their
        /// variables are read, so that a variable may be an instance of any of them.
        /// </summary>
        internal static void ReadPous(IAcfPouCollectionProvider resource, IEnumerable<XElement> elements)
        {
            var pous = elements.Select(element => new KeyValuePair<XElement, Isa5Pou>(element, ReadPou(resource, element))).ToList();
            foreach (var pair in pous)
            {
                ReadVariables(pair.Value, pair.Key);
            }
        }

        /// <summary>
        /// Makes the POU of a Pou element, adds it to the resource and names it.
        /// </summary>
        private static Isa5Pou ReadPou(IAcfPouCollectionProvider resource, XElement element)
        {
            var kind = ParseEnum((string)element.Attribute("kind"), AcfPouKind.Program);
            var pou = (Isa5Pou)(kind == AcfPouKind.FunctionBlock ? resource.CreateFunctionBlock() : resource.CreateProgram());
            resource.Pous.Add(pou);
            pou.Name = (string)element.Attribute("name");
            pou.Language = ParseEnum((string)element.Attribute("language"), default(ProgramLanguage));
            pou.Body = (string)element.Element("Body");
            return pou;
        }

        private static XElement WriteResource(Isa5Resource resource)
        {
            return new XElement("Resource",
                new XAttribute("name", resource.Name),
                new XAttribute("embedSource", resource.IsEmbeddingSource),
                new XAttribute("rmc", resource.OnlineMemoryVariable),
                WriteVariables(resource),
                resource.Pous.OfType<Isa5Pou>().Select(pou => new XElement("Pou",
                    new XAttribute("name", pou.Name),
                    new XAttribute("kind", pou.Kind),
                    new XAttribute("language", pou.Language),
                    WriteVariables(pou),
                    string.IsNullOrEmpty(pou.Body) ? null : new XElement("Body", pou.Body))));
        }

        internal static void ReadVariables(Isa5Scope scope, XElement element)
        {
            foreach (var v in element.Elements("Variable"))
            {
                var variable = (Isa5Variable)scope.CreateVariable();
                scope.Variables.Add(variable);
                variable.Name = (string)v.Attribute("name");
                variable.DataType = FindType(scope.Project, scope.Resource, (string)v.Attribute("type"));
                variable.AccessRights = ParseEnum((string)v.Attribute("access"), default(AccessRights));
                variable.Kind = ParseEnum((string)v.Attribute("kind"), default(Directions));
                variable.Modifier = ParseEnum((string)v.Attribute("modifier"), default(Modifiers));
                variable.Attributes = (int?)v.Attribute("attributes") ?? 0;
                var length = (int?)v.Attribute("length");
                if (length.HasValue)
                {
                    ((IAcfStringType)variable.DataType).Length = length.Value;
                }
                foreach (var range in ReadRanges(v))
                {
                    variable.Dimensions.Add(range);
                }
                ReadValue(variable.InitialValue, v);
            }
        }

        private static IEnumerable<XElement> WriteVariables(Isa5Scope scope)
        {
            return scope.Variables.Select(variable =>
            {
                var stringType = variable.DataType as IAcfStringType;
                var element = new XElement("Variable",
                    new XAttribute("name", variable.Name),
                    new XAttribute("type", variable.DataType.Name),
                    Optional("access", variable.AccessRights),
                    Optional("kind", variable.Kind),
                    Optional("modifier", variable.Modifier),
                    Optional("attributes", ((IAcfAttributes)variable).Attributes),
                    stringType != null ? new XAttribute("length", stringType.Length) : null,
                    Ranges(((Isa5Variable)variable).Dimensions));
                WriteValue(variable.InitialValue, element);
                return element;
            });
        }

        /// <summary>
        /// Reads a value from its element: an elementary value from "init", a structure value from
        /// one Init element per field that has a value.
        /// </summary>
        private static void ReadValue(IAcfValue value, XElement element)
        {
            var elementary = value as IAcfElementaryValue;
            if (elementary != null)
            {
                elementary.StringValue = (string)element.Attribute("init");
                return;
            }
            var values = ((IAcfValueCollectionProvider)value).Values;
            foreach (var init in element.Elements("Init"))
            {
                var index = (int)init.Attribute("index");
                if (index < values.Count)
                {
                    ReadValue(values[index], init);
                }
            }
        }

        private static void WriteValue(IAcfValue value, XElement element)
        {
            var elementary = value as IAcfElementaryValue;
            if (elementary != null)
            {
                element.Add(Optional("init", elementary.StringValue));
                return;
            }
            var values = ((IAcfValueCollectionProvider)value).Values;
            for (var i = 0; i < values.Count; i++)
            {
                var init = new XElement("Init", new XAttribute("index", i));
                WriteValue(values[i], init);
                if (init.HasElements || init.Attributes().Count() > 1)
                {
                    element.Add(init);
                }
            }
        }

        private static IAcfDataType FindType(Isa5Project project, Isa5Resource resource, string name)
        {
            var pous = resource != null ? resource.Pous.OfType<IAcfDataType>() : Enumerable.Empty<IAcfDataType>();
            var type = project.DataTypes.Concat(pous).FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                throw new InvalidDataException("The project database names an unknown data type: " + name);
            }
            return type;
        }

        private static IEnumerable<IAcfRange> ReadRanges(XElement element)
        {
            var dims = (string)element.Attribute("dims");
            if (string.IsNullOrEmpty(dims))
            {
                return Enumerable.Empty<IAcfRange>();
            }
            return dims.Split(' ').Select(d =>
            {
                var bounds = d.Split(new[] { ".." }, StringSplitOptions.None);
                return (IAcfRange)new DimensionParserUtilities.Range(
                    uint.Parse(bounds[0], CultureInfo.InvariantCulture), uint.Parse(bounds[1], CultureInfo.InvariantCulture));
            }).ToList();
        }

        private static XAttribute Ranges(IList<IAcfRange> ranges)
        {
            return ranges.Count == 0 ? null : new XAttribute("dims", string.Join(" ", ranges.Select(r => r.Lower + ".." + r.Upper)));
        }

        /// <summary>
        /// The attribute, or nothing where the value is the default.
        /// </summary>
        private static XAttribute Optional<T>(string name, T value)
        {
            return EqualityComparer<T>.Default.Equals(value, default(T)) ? null : new XAttribute(name, value);
        }

        private static T ParseEnum<T>(string text, T fallback)
            where T : struct
        {
            return text == null ? fallback : (T)Enum.Parse(typeof(T), text);
        }
    }
}
