using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Intuit.Spc.Foundations.Component.Xml;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Primary.Xml;

namespace Intuit.Spc.Foundations.Primary.Serialization
{
    /// <summary>
    /// Writes an object as XML that records the type of each object in it, and reads such XML back
    /// to objects of the same types. A null is &lt;null/&gt;; any other value is
    /// &lt;object type="…"&gt; holding the text of a string, enum or primitive value or of a value that
    /// its type converter reads from text (such as a date, a duration or a GUID), the elements
    /// of a <see cref="SpcfCollection{T}"/>, or else a &lt;property name="…"&gt; for each public
    /// read-write property.
    /// </summary>
    public class SpcfXmlBinder
    {
        private ISpcfXmlBinderDataInjector mDataInjector;

        private SpcfXmlBinder() { }

        /// <summary>
        /// Makes a binder.
        /// </summary>
        /// <returns>The binder.</returns>
        public static SpcfXmlBinder CreateInstance()
        {
            return new SpcfXmlBinder();
        }

        public virtual ISpcfXmlBinderDataInjector DataInjector
        {
            get { return mDataInjector; }
            set { mDataInjector = value; }
        }

        /// <summary>
        /// Writes an object as XML, recording types by their assembly-qualified names.
        /// </summary>
        /// <param name="writer">The writer that receives the XML.</param>
        /// <param name="obj">The object; may be null.</param>
        /// <param name="linkResolver">The link resolver; this binder writes no links.</param>
        public virtual void Serialize(SpcfXmlWriter writer, object obj, ISpcfLinkResolver linkResolver)
        {
            Serialize(writer, obj, linkResolver, SpcfXmlDefaultNamespaceResolver.CreateInstance());
        }

        /// <summary>
        /// Writes an object as XML, recording types by the names the resolver gives.
        /// </summary>
        /// <param name="writer">The writer that receives the XML.</param>
        /// <param name="obj">The object; may be null.</param>
        /// <param name="linkResolver">The link resolver; this binder writes no links.</param>
        /// <param name="namespaceResolver">Names the types.</param>
        public virtual void Serialize(SpcfXmlWriter writer, object obj, ISpcfLinkResolver linkResolver, SpcfXmlDefaultNamespaceResolver namespaceResolver)
        {
            using (XmlWriter xmlWriter = writer.CreateWriter())
            {
                WriteValue(xmlWriter, obj, namespaceResolver);
            }
        }

        /// <summary>
        /// Reads back an object written with assembly-qualified type names.
        /// </summary>
        /// <param name="reader">The XML.</param>
        /// <param name="linkResolver">The link resolver; this binder reads no links.</param>
        /// <returns>The object, of the types recorded; may be null.</returns>
        public virtual object Deserialize(SpcfXmlReader reader, ISpcfLinkResolver linkResolver)
        {
            return Deserialize(reader, linkResolver, SpcfXmlDefaultNamespaceResolver.CreateInstance());
        }

        /// <summary>
        /// Reads back an object written with the type names the resolver gives.
        /// </summary>
        /// <param name="reader">The XML.</param>
        /// <param name="linkResolver">The link resolver; this binder reads no links.</param>
        /// <param name="namespaceResolver">Finds the types by their recorded names.</param>
        /// <returns>The object, of the types recorded; may be null.</returns>
        public virtual object Deserialize(SpcfXmlReader reader, ISpcfLinkResolver linkResolver, SpcfXmlDefaultNamespaceResolver namespaceResolver)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            document.Load(reader.Reader);
            return ReadValue(document.DocumentElement, namespaceResolver);
        }

        private static void WriteValue(XmlWriter writer, object value, SpcfXmlDefaultNamespaceResolver resolver)
        {
            if (value == null)
            {
                writer.WriteStartElement("null");
                writer.WriteEndElement();
                return;
            }
            Type type = value.GetType();
            writer.WriteStartElement("object");
            writer.WriteAttributeString("type", resolver.GetTypeName(type));
            if (IsText(type))
            {
                writer.WriteString(value is DateTime ? ((DateTime)value).ToString("o", CultureInfo.InvariantCulture)
                    : TypeDescriptor.GetConverter(type).ConvertToInvariantString(value));
            }
            else if (GetCollectionType(type) != null)
            {
                foreach (object item in (IEnumerable)value)
                {
                    WriteValue(writer, item, resolver);
                }
            }
            else
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (IsBound(property))
                    {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", property.Name);
                        WriteValue(writer, property.GetValue(value), resolver);
                        writer.WriteEndElement();
                    }
                }
            }
            writer.WriteEndElement();
        }

        private static object ReadValue(XmlElement element, SpcfXmlDefaultNamespaceResolver resolver)
        {
            if (element.LocalName == "null")
            {
                return null;
            }
            Type type = resolver.GetType(element.GetAttribute("type"));
            if (IsText(type))
            {
                return type == typeof(DateTime) ? DateTime.Parse(element.InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                    : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(element.InnerText);
            }
            object result = Activator.CreateInstance(type, true);
            Type collectionType = GetCollectionType(type);
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null)
                {
                    continue;
                }
                if (collectionType != null)
                {
                    collectionType.GetMethod("Add").Invoke(result, new object[] { ReadValue(childElement, resolver) });
                }
                else
                {
                    PropertyInfo property = type.GetProperty(childElement.GetAttribute("name"), BindingFlags.Public | BindingFlags.Instance);
                    if (property == null || !IsBound(property))
                    {
                        throw new XmlException("Type " + type + " has no bound property '" + childElement.GetAttribute("name") + "'.");
                    }
                    foreach (XmlNode valueNode in childElement.ChildNodes)
                    {
                        if (valueNode is XmlElement)
                        {
                            property.SetValue(result, ReadValue((XmlElement)valueNode, resolver));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Values written as their text: strings, enums and primitive values, and other values that
        /// are not collections and whose type converter reads them from text. A date is written in its
        /// round-trip form, since its converter's text drops its fractions of a second and its kind.
        /// </summary>
        private static bool IsText(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || (GetCollectionType(type) == null && TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)));
        }

        private static bool IsBound(PropertyInfo property)
        {
            return property.GetGetMethod() != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0;
        }

        /// <summary>
        /// The <see cref="SpcfCollection{T}"/> interface that the type implements, or null.
        /// </summary>
        private static Type GetCollectionType(Type type)
        {
            foreach (Type candidate in type.GetInterfaces())
            {
                if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(SpcfCollection<>))
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
