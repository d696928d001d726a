// Stand-in for the workbench host: the file that stores the controller configuration objects.
// One XML file holds a Controller element per controller name, with the controller's identity as
// attributes and an Object element per configuration object, named by the object's type. Each
// value of the object is a child element named by its property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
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
            return new XmlObjectStore(filePath, XDocument.Load(filePath), false);
        }

        /// <summary>
        /// Opens the store at filePath; with create, a new empty store replaces the file. Either
        /// way the file is written when the store is disposed.
        /// </summary>
        public static IObjectStore Open(string filePath, bool create)
        {
            var document = create ? new XDocument(new XElement(XmlObjectStore.RootName)) : XDocument.Load(filePath);
            return new XmlObjectStore(filePath, document, true);
        }
    }

    /// <summary>
    /// The store over one XML document. The values of an object are its properties that have a
    /// public getter and a setter: values, enums and strings as text, byte arrays in base 64,
    /// lists as Item elements, and objects of this assembly as nested elements. Properties of any
    /// other type, such as the object-typed controller data, are not stored.
    /// </summary>
    internal sealed class XmlObjectStore : IObjectStore
    {
        internal const string RootName = "ObjectStore";
        private const string ControllerName = "Controller";
        private const string ObjectName = "Object";
        private const string ItemName = "Item";
        private const string NullName = "Null";

        private readonly string _filePath;
        private readonly XDocument _document;
        private bool _writeOnDispose;

        public XmlObjectStore(string filePath, XDocument document, bool writeOnDispose)
        {
            _filePath = filePath;
            _document = document;
            _writeOnDispose = writeOnDispose;
        }

        public void Write(string controllerName, string catalogId, int majorRevision, int minorRevision)
        {
            var controller = GetController(controllerName);
            controller.SetAttributeValue("CatalogId", catalogId);
            controller.SetAttributeValue("Major", majorRevision);
            controller.SetAttributeValue("Minor", minorRevision);
        }

        /// <summary>
        /// Replaces the objects stored for the controller.
        /// </summary>
        public void Write(string controllerName, ICIPConfigObject[] cipObjects)
        {
            var controller = GetController(controllerName);
            controller.Elements(ObjectName).Remove();
            foreach (var cipObject in cipObjects)
            {
                controller.Add(new XElement(ObjectName, new XAttribute("Type", cipObject.GetType().FullName), WriteProperties(cipObject)));
            }
        }

        /// <summary>
        /// Gives new objects of the controller, none for an unknown name.
        /// </summary>
        public IEnumerable<object> Read(string controllerName, bool createObjects, bool includeIdentity)
        {
            var controller = FindController(controllerName);
            if (controller == null)
            {
                yield break;
            }
            foreach (var element in controller.Elements(ObjectName))
            {
                yield return ReadObject(typeof(XmlObjectStore).Assembly.GetType((string)element.Attribute("Type"), true), element);
            }
        }

        public void Dispose()
        {
            if (_writeOnDispose)
            {
                _writeOnDispose = false;
                _document.Save(_filePath);
            }
        }

        private XElement FindController(string controllerName)
        {
            return _document.Root.Elements(ControllerName).FirstOrDefault(element => (string)element.Attribute("Name") == controllerName);
        }

        private XElement GetController(string controllerName)
        {
            var controller = FindController(controllerName);
            if (controller == null)
            {
                controller = new XElement(ControllerName, new XAttribute("Name", controllerName));
                _document.Root.Add(controller);
            }
            return controller;
        }

        private static IEnumerable<PropertyInfo> StoredProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(property =>
                property.GetGetMethod() != null && property.GetSetMethod(true) != null &&
                property.GetIndexParameters().Length == 0 && IsStored(property.PropertyType));
        }

        private static bool IsStored(Type type)
        {
            return IsText(type) || type == typeof(byte[]) || IsList(type) ||
                   (type.IsClass && type.Assembly == typeof(XmlObjectStore).Assembly);
        }

        private static bool IsText(Type type)
        {
            return type.IsValueType || type == typeof(string);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsStored(type.GetGenericArguments()[0]);
        }

        private static IEnumerable<XElement> WriteProperties(object target)
        {
            return StoredProperties(target.GetType()).Select(property => WriteValue(property.Name, property.GetValue(target, null)));
        }

        private static XElement WriteValue(string name, object value)
        {
            var element = new XElement(name);
            if (value == null)
            {
                element.SetAttributeValue(NullName, true);
            }
            else if (value is byte[])
            {
                element.Value = Convert.ToBase64String((byte[])value);
            }
            else if (IsText(value.GetType()))
            {
                element.Value = TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
            }
            else if (value is IList)
            {
                element.Add(((IList)value).Cast<object>().Select(item => WriteValue(ItemName, item)));
            }
            else
            {
                element.Add(WriteProperties(value));
            }
            return element;
        }

        private static object ReadValue(Type type, XElement element)
        {
            if ((bool?)element.Attribute(NullName) == true)
            {
                return null;
            }
            if (type == typeof(byte[]))
            {
                return Convert.FromBase64String(element.Value);
            }
            if (IsText(type))
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(element.Value);
            }
            if (IsList(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                var itemType = type.GetGenericArguments()[0];
                foreach (var item in element.Elements(ItemName))
                {
                    list.Add(ReadValue(itemType, item));
                }
                return list;
            }
            return ReadObject(type, element);
        }

        /// <summary>
        /// Creates the object through its parameterless constructor, public or not, and sets each
        /// value found in the element; a value missing from the element keeps its default.
        /// </summary>
        private static object ReadObject(Type type, XElement element)
        {
            var target = Activator.CreateInstance(type, true);
            foreach (var property in StoredProperties(type))
            {
                var child = element.Element(property.Name);
                if (child != null)
                {
                    property.GetSetMethod(true).Invoke(target, new[] { ReadValue(property.PropertyType, child) });
                }
            }
            return target;
        }
    }
}
