// Stand-in for the workbench host: the workbench's general helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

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
            string digits = (text ?? string.Empty).Trim();
            NumberStyles style = NumberStyles.Integer;
            if (digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                digits = digits.Substring(2);
                style = NumberStyles.AllowHexSpecifier;
            }
            int value;
            if (int.TryParse(digits, style, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            if (throwOnError)
            {
                throw new FormatException("Not a decimal or 0x hexadecimal number: " + text);
            }
            return defaultValue;
        }
    }

    /// <summary>
    /// The entries under Controllers in the embedded metadata, read once.
    /// </summary>
    internal static class MetadataControllers
    {
        private static readonly Lazy<List<XElement>> entries = new Lazy<List<XElement>>(
            () => XElement.Parse(Micro800DeviceDetailsMetadataRes.SuperTDB).Element(MetaDataXMLConstants.Controllers).Elements().ToList());

        /// <summary>
        /// The first entry whose attribute has exactly the value, or null.
        /// </summary>
        internal static XElement Find(string attributeName, string value)
        {
            return entries.Value.FirstOrDefault(entry => (string)entry.Attribute(attributeName) == value);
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

        /// <summary>
        /// The Feature elements of the controller with the unique key; none for an unknown key.
        /// </summary>
        public IEnumerable<ControllerFeature> GetControllerFeatures(string uniqueKey)
        {
            XElement controller = MetadataControllers.Find(MetaDataXMLConstants.UniqueKey, uniqueKey);
            if (controller == null)
            {
                return Enumerable.Empty<ControllerFeature>();
            }
            return controller.Elements("Feature").Select(feature => new ControllerFeature { Id = (string)feature.Attribute("Id") }).ToList();
        }
    }

    /// <summary>
    /// Reads the HSC modes a controller's plug-ins support. The HSCPlugInSupport value is a
    /// comma-separated list of mode names, such as "Counter,Feedback"; empty means none.
    /// </summary>
    public class HSCSupportedModeParser
    {
        private const string FeedbackMode = "Feedback";
        private readonly string[] modes;

        public HSCSupportedModeParser(string hscPlugInSupport)
        {
            modes = (hscPlugInSupport ?? string.Empty).Split(',').Select(mode => mode.Trim()).ToArray();
        }

        /// <summary>
        /// True when the list names the feedback mode, in any letter case.
        /// </summary>
        public bool IsFeedbackModeSupported()
        {
            return modes.Contains(FeedbackMode, StringComparer.OrdinalIgnoreCase);
        }
    }
}
