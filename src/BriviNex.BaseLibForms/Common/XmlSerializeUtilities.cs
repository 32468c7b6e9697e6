/*
 * Converts objects to XML strings and back with XmlSerializer, and reformats XML text.
 * SerializeToString writes without namespace declarations using the value's runtime type, then
 * passes the result through Beautify so the caller's indent and declaration choices apply.
 * DeserializeFromString treats a null result as an error.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// XML serialization utilities.
/// </summary>
internal static class XmlSerializeUtilities
{
   [NotNull]
   public static string SerializeToString<T>([NotNull] T value, bool indent, bool omitXmlDeclaration)
   {
      // A single empty namespace entry keeps XmlSerializer from adding its default xmlns
      // attributes to the root element.
      var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
      // The runtime type is used, so a derived instance passed as a base T writes its own members.
      var serializer = new XmlSerializer(value.GetType());
      // These first-pass settings are fixed; Beautify reparses the text and rewrites it with the
      // caller's flags.
      var settings = new XmlWriterSettings()
      {
         Indent = true,
         OmitXmlDeclaration = true
      };
      var builder = new StringBuilder();
      using (var writer = XmlWriter.Create(builder, settings))
      {
         serializer.Serialize(writer, value, ns);

         return Beautify(builder.ToString(), indent, omitXmlDeclaration);
      }
   }

   [NotNull]
   public static T DeserializeFromString<T>([NotNull] string xml)
   {
      var serializer = new XmlSerializer(typeof(T));
      var settings = new XmlReaderSettings { };

      using (var textReader = new StringReader(xml))
      {
         using (var xmlReader = XmlReader.Create(textReader, settings))
         {
            var anyResult = serializer.Deserialize(xmlReader);
            // A null result throws InvalidOperationException tagged with an error id instead of
            // being returned.
            if (anyResult == null)
            {
               throw new InvalidOperationException().SetErrorId("BriviNex.{A9A693CF}");
            }
            return (T)anyResult;
         }
      }
   }

   [NotNull]
   public static string Beautify([NotNull] string xml, bool indent, bool omitXmlDeclaration)
   {
      var document = new XmlDocument();
      // LoadXml throws on malformed XML, and nothing here catches it.
      document.LoadXml(xml);

      var builder = new StringBuilder();
      // NewLineHandling.Replace makes line breaks in the output use the writer's newline.
      var settings = new XmlWriterSettings()
      {
         Indent = indent,
         NewLineHandling = NewLineHandling.Replace,
         OmitXmlDeclaration = omitXmlDeclaration
      };

      using (var xmlWriter = XmlWriter.Create(builder, settings))
      {
         document.Save(xmlWriter);
      }

      return builder.ToString();
   }

}
