// Stand-in for the workbench host: the IEC 61131 engine's project model, that is the library
// with its devices, data types, defined words, configurations, resources, POUs and variables,
// as the project database (Isa5ProjectDatabase) holds them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Control.Iec61131;
using ISaGRAF.Acf.Control.Network;
using ISaGRAF.Acf.Core;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control;
using ISaGRAF.ISaGRAF5.Control.Iec61131;
using ISaGRAF.ISaGRAF5.DeviceManagement;

namespace ISaGRAF.ISaGRAF5.Model
{
    /// <summary>
    /// The engine's naming rule: a name is an IEC 61131-3 identifier that no other part of the
    /// same collection carries; names are not case sensitive.
    /// </summary>
    internal static class Isa5Names
    {
        private static readonly Regex Identifier = new Regex("^([A-Za-z]|_[A-Za-z0-9])(_?[A-Za-z0-9])*$");

        public static string Check(string name, IEnumerable<IAcfNamedPart> siblings, object self)
        {
            if (name == null || !Identifier.IsMatch(name))
            {
                throw new ArgumentException("The name is not an IEC 61131-3 identifier: '" + name + "'.");
            }
            if (siblings.Any(s => !ReferenceEquals(s, self) && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("The name is already used: " + name);
            }
            return name;
        }
    }

    /// <summary>
    /// A part whose name follows the naming rule among its siblings.
    /// </summary>
    internal abstract class Isa5NamedPart : IAcfNamedPart
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = Isa5Names.Check(value, Siblings, this); }
        }

        protected abstract IEnumerable<IAcfNamedPart> Siblings { get; }
    }

    /// <summary>
    /// A bound project database.
    /// </summary>
    internal class Isa5Project : IAcfCamProject, IIsa5Library, IAcfDocument
    {
        private readonly string _path;

        public Isa5Project(string path)
        {
            _path = path;
            DeviceInfos = new List<IAcfDeviceInfo>();
            DataTypes = new List<IAcfDataType>();
            DefinedWords = new List<IAcfDefinedWord>();
            Configurations = new List<IAcfConfiguration>();
        }

        public IList<IAcfDeviceInfo> DeviceInfos { get; private set; }

        public IList<IAcfDataType> DataTypes { get; private set; }

        public IList<IAcfDefinedWord> DefinedWords { get; private set; }

        public IList<IAcfConfiguration> Configurations { get; private set; }

        public bool IsClosed { get; private set; }

        public IAcfDataType CreateStructureType()
        {
            return new Isa5StructureType(this);
        }

        public IAcfArrayType CreateArrayType()
        {
            return new Isa5ArrayType(this);
        }

        public IAcfDefinedWord CreateDefinedWord()
        {
            return new Isa5DefinedWord(this);
        }

        public void Save()
        {
            if (IsClosed)
            {
                throw new InvalidOperationException("The project database is closed: " + _path);
            }
            Isa5ProjectDatabase.Write(this, _path);
        }

        public void Close()
        {
            IsClosed = true;
        }
    }

    /// <summary>
    /// A device of the project; the controller target runs the POUs of one resource.
    /// </summary>
    internal class Isa5Target : IIsa5Target
    {
        private readonly Isa5Project _project;

        public Isa5Target(Isa5Project project)
        {
            _project = project;
        }

        public string Name { get; set; }

        public int SM { get; set; }

        /// <summary>
        /// The name of the resource that runs on the device, or null.
        /// </summary>
        public string ResourceName { get; set; }

        public IEnumerable<IAcfPou> Pous
        {
            get
            {
                var resource = _project.Configurations.SelectMany(c => c.Resources).OfType<Isa5Resource>()
                    .FirstOrDefault(r => string.Equals(r.Name, ResourceName, StringComparison.OrdinalIgnoreCase));
                return resource != null ? resource.Pous : Enumerable.Empty<IAcfPou>();
            }
        }
    }

    internal abstract class Isa5DataType : Isa5NamedPart, IAcfDataType
    {
        protected Isa5DataType(Isa5Project project)
        {
            Project = project;
        }

        /// <summary>
        /// The library of the type; null for a variable's own copy of STRING.
        /// </summary>
        protected Isa5Project Project { get; private set; }

        protected override IEnumerable<IAcfNamedPart> Siblings
        {
            get { return Project != null ? Project.DataTypes : Enumerable.Empty<IAcfNamedPart>(); }
        }
    }

    internal class Isa5ElementaryType : Isa5DataType
    {
        public Isa5ElementaryType(Isa5Project project)
            : base(project)
        {
        }
    }

    /// <summary>
    /// STRING: a variable given this type gets its own copy, so each variable has its own length.
    /// </summary>
    internal class Isa5StringType : Isa5DataType, IAcfStringType
    {
        public const int DefaultLength = 80;
        public const int MaxLength = 255;
        private int _length = DefaultLength;

        public Isa5StringType(Isa5Project project)
            : base(project)
        {
        }

        public int Length
        {
            get { return _length; }
            set
            {
                if (value < 1 || value > MaxLength)
                {
                    throw new ArgumentOutOfRangeException("value", "A STRING length must be in range [1, " + MaxLength + "]: " + value);
                }
                _length = value;
            }
        }

        public Isa5StringType CopyForVariable()
        {
            return new Isa5StringType(null) { Name = Name, Length = Length };
        }
    }

    /// <summary>
    /// A structure type.
    /// </summary>
    internal class Isa5StructureType : Isa5DataType, IIsa5DefinitionType
    {
        public Isa5StructureType(Isa5Project project)
            : base(project)
        {
            Fields = new List<IAcfField>();
        }

        public IList<IAcfField> Fields { get; private set; }

        public IAcfField CreateField()
        {
            return new Isa5Field(this);
        }
    }

    internal class Isa5Field : Isa5NamedPart, IAcfField
    {
        private readonly Isa5StructureType _structure;

        public Isa5Field(Isa5StructureType structure)
        {
            _structure = structure;
        }

        public IAcfDataType DataType { get; set; }

        public int Index
        {
            get
            {
                var index = _structure.Fields.IndexOf(this);
                return index >= 0 ? index : _structure.Fields.Count;
            }
        }

        protected override IEnumerable<IAcfNamedPart> Siblings
        {
            get { return _structure.Fields; }
        }
    }

    /// <summary>
    /// An array type: an element type and dimensions whose lower bound is not above the upper.
    /// </summary>
    internal class Isa5ArrayType : Isa5DataType, IAcfArrayType
    {
        private IAcfDataType _elementDataType;

        public Isa5ArrayType(Isa5Project project)
            : base(project)
        {
            ArrayDimensions = new RangeList();
        }

        public IAcfDataType ElementDataType
        {
            get { return _elementDataType; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "An array type needs an element data type.");
                }
                _elementDataType = value;
            }
        }

        public IList<IAcfRange> ArrayDimensions { get; private set; }

        public IAcfRange CreateArrayDimension()
        {
            return new DimensionParserUtilities.Range(0, 0);
        }

        private class RangeList : Collection<IAcfRange>
        {
            protected override void InsertItem(int index, IAcfRange item)
            {
                if (item.Lower > item.Upper)
                {
                    throw new ArgumentException(string.Format("The lower bound {0} is above the upper bound {1}.", item.Lower, item.Upper));
                }
                base.InsertItem(index, item);
            }
        }
    }

    internal class Isa5DefinedWord : Isa5NamedPart, IAcfDefinedWord
    {
        private readonly Isa5Project _project;

        public Isa5DefinedWord(Isa5Project project)
        {
            _project = project;
        }

        public string Equivalent { get; set; }

        protected override IEnumerable<IAcfNamedPart> Siblings
        {
            get { return _project.DefinedWords; }
        }
    }

    internal class Isa5Configuration : IIsa5Configuration
    {
        public Isa5Configuration(Isa5Project project)
        {
            Project = project;
            Resources = new List<IAcfResource>();
        }

        public Isa5Project Project { get; private set; }

        public string Name { get; set; }

        public IList<IAcfResource> Resources { get; private set; }
    }

    /// <summary>
    /// A resource or a POU: it makes variables that belong to it and knows what they can see.
    /// </summary>
    internal abstract class Isa5Scope : AcfVariableScope
    {
        private readonly List<IAcfVariable> _variables = new List<IAcfVariable>();

        public override IList<IAcfVariable> Variables
        {
            get { return _variables; }
        }

        internal abstract Isa5Resource Resource { get; }

        internal Isa5Project Project
        {
            get { return Resource.Configuration.Project; }
        }

        public override IAcfVariable CreateVariable()
        {
            return new Isa5Variable(this);
        }

        /// <summary>
        /// The symbols a variable of this scope can see, nearest first: the scope's variables, the
        /// global variables, the data types, the POUs and the defined words.
        /// </summary>
        internal IEnumerable<IAcfNamedPart> Symbols()
        {
            return _variables.Cast<IAcfNamedPart>()
                .Concat(Resource.Variables)
                .Concat(Project.DataTypes)
                .Concat(Resource.Pous)
                .Concat(Project.DefinedWords);
        }
    }

    internal class Isa5Resource : Isa5Scope, IAcfPouCollectionProvider, IIsa5Resource
    {
        public Isa5Resource(Isa5Configuration configuration)
        {
            Configuration = configuration;
            Pous = new List<IAcfPou>();
        }

        public Isa5Configuration Configuration { get; private set; }

        public string Name { get; set; }

        public IList<IAcfPou> Pous { get; private set; }

        public bool IsEmbeddingSource { get; set; }

        /// <summary>
        /// The memory reserved for run mode changes, in bytes.
        /// </summary>
        public int OnlineMemoryVariable { get; set; }

        internal override Isa5Resource Resource
        {
            get { return this; }
        }

        public IAcfPou CreateProgram()
        {
            return new Isa5Pou(this, AcfPouKind.Program);
        }

        public IAcfPou CreateFunctionBlock()
        {
            return new Isa5FunctionBlock(this);
        }
    }

    /// <summary>
    /// A program or function block of a resource, with its variables and its code as text.
    /// </summary>
    internal class Isa5Pou : Isa5Scope, IIsa5Pou
    {
        private readonly Isa5Resource _resource;
        private string _name;

        public Isa5Pou(Isa5Resource resource, AcfPouKind kind)
        {
            _resource = resource;
            Kind = kind;
        }

        public string Name
        {
            get { return _name; }
            set { _name = Isa5Names.Check(value, _resource.Pous, this); }
        }

        public AcfPouKind Kind { get; private set; }

        public ProgramLanguage Language { get; set; }

        public string Body { get; set; }

        internal override Isa5Resource Resource
        {
            get { return _resource; }
        }
    }

    /// <summary>
    /// A function block, which also types the variables that are its instances.
    /// </summary>
    internal class Isa5FunctionBlock : Isa5Pou, IAcfDataType
    {
        public Isa5FunctionBlock(Isa5Resource resource)
            : base(resource, AcfPouKind.FunctionBlock)
        {
        }
    }

    internal class Isa5Variable : Isa5NamedPart, IAcfAttributes, IIsa5Proxy, IIsa5Variable
    {
        private readonly Isa5Scope _scope;
        private IAcfDataType _dataType;
        private IAcfValue _initialValue;

        /// <summary>
        /// A new variable of the scope; it is a BOOL until it gets another type.
        /// </summary>
        public Isa5Variable(Isa5Scope scope)
        {
            _scope = scope;
            _dataType = scope.Project.DataTypes.FirstOrDefault(t => t.Name == "BOOL");
            Dimensions = new List<IAcfRange>();
        }

        internal Isa5Scope Scope
        {
            get { return _scope; }
        }

        public AccessRights AccessRights { get; set; }

        public Directions Kind { get; set; }

        public Modifiers Modifier { get; set; }

        public int Attributes { get; set; }

        public IList<IAcfRange> Dimensions { get; private set; }

        public object Remote
        {
            get { return this; }
        }

        public IAcfDataType DataType
        {
            get { return _dataType; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "A variable needs a data type.");
                }
                var stringType = value as Isa5StringType;
                _dataType = stringType != null ? stringType.CopyForVariable() : value;
                _initialValue = null;
            }
        }

        /// <summary>
        /// The initial value: one value per field by index for a structure, else one value.
        /// </summary>
        public IAcfValue InitialValue
        {
            get { return _initialValue ?? (_initialValue = Isa5StructureValue.For(_dataType)); }
        }

        protected override IEnumerable<IAcfNamedPart> Siblings
        {
            get { return _scope.Variables; }
        }
    }

    internal class Isa5ElementaryValue : IAcfElementaryValue
    {
        public string StringValue { get; set; }
    }

    internal class Isa5StructureValue : IAcfValueCollectionProvider, IAcfValue
    {
        private Isa5StructureValue(IAcfFieldCollectionProvider structure)
        {
            Values = structure.Fields.Select(f => For(f.DataType)).ToList();
        }

        public IList<IAcfValue> Values { get; private set; }

        /// <summary>
        /// A new, empty value of the type.
        /// </summary>
        public static IAcfValue For(IAcfDataType type)
        {
            var structure = type as IIsa5DefinitionType;
            return structure != null ? (IAcfValue)new Isa5StructureValue(structure) : new Isa5ElementaryValue();
        }
    }
}
