// Stand-in for the workbench host: the workbench's general helpers.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace FenlevioAutomation.ConnectedComponentsWorkbench.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// Reads decimal text, or hexadecimal text after "0x"; text that is neither gives
        /// defaultValue, or throws when throwOnError is set.
        /// </summary>
        public static int ParseAsInt32(string text, int defaultValue, bool throwOnError)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reads an object from its XML element.
    /// </summary>
    public static class ObjectXMLSerializer<T>
    {
        public static T LoadFromXElement(XElement element)
        {
            using (var reader = element.CreateReader())
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }

    public static class ListExtensions
    {
        /// <summary>
        /// Puts item in place of the first element that matches; false when none matches.
        /// </summary>
        public static bool Replace<T>(this IList<T> list, Func<T, bool> match, T item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    list[i] = item;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts item in place of the first element that matches, or adds it when none matches.
        /// </summary>
        public static void ReplaceOrAdd<T>(this IList<T> list, Func<T, bool> match, T item)
        {
            if (!list.Replace(match, item))
            {
                list.Add(item);
            }
        }
    }

    /// <summary>
    /// A feature a controller offers, such as its USB port.
    /// </summary>
    public class ControllerFeature
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// The features of each controller, known by its unique key.
    /// </summary>
    public class ControllerFeatureManager
    {
        private static readonly ControllerFeatureManager instance = new ControllerFeatureManager();

        public static ControllerFeatureManager Instance
        {
            get { return instance; }
        }

        public IEnumerable<ControllerFeature> GetControllerFeatures(string uniqueKey)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reads the HSC modes a controller's plug-ins support.
    /// </summary>
    public class HSCSupportedModeParser
    {
        public HSCSupportedModeParser(string hscPlugInSupport)
        {
        }

        public bool IsFeedbackModeSupported()
        {
            throw new NotImplementedException();
        }
    }
}
