/*
 * Reads and writes the five specification flags of ServerCategories as XML child elements, on top
 * of the base class's own XML handling. Both methods run the base step first. They then handle the
 * flags in one fixed order: DA 1.0, DA 2.0, DA 3.0, A&E 1.0 and XML-DA 1.0. Every flag element
 * uses the namespace from XmlNs and passes false as its default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc
{
    partial class ServerCategories
    {
        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content comes before the flag elements, so this call must stay first to
            // match WriteXmlElement.
            base.ReadXmlElement(reader);

            // Flags are read in the same order that WriteXmlElement writes them, so keep the two
            // methods' sequences in step when adding or moving a flag.
            OpcDataAccess10 = XmlReaderExtension.ReadElementContentAsBooleanWithDefault(reader, "OpcDataAccess10",
                XmlNs, false);
            OpcDataAccess20 = XmlReaderExtension.ReadElementContentAsBooleanWithDefault(reader, "OpcDataAccess20",
                XmlNs, false);
            OpcDataAccess30 = XmlReaderExtension.ReadElementContentAsBooleanWithDefault(reader, "OpcDataAccess30",
                XmlNs, false);
            OpcAlarmsAndEvents10 = XmlReaderExtension.ReadElementContentAsBooleanWithDefault(reader,
                "OpcAlarmsAndEvents10", XmlNs, false);
            OpcXmlDataAccess10 = XmlReaderExtension.ReadElementContentAsBooleanWithDefault(reader,
                "OpcXmlDataAccess10", XmlNs, false);
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Each flag is written with false as its default, the same default the reader passes
            // back in.
            XmlWriterExtension.WriteElementStringAsBooleanWithDefault(writer, "OpcDataAccess10", XmlNs,
                OpcDataAccess10, false);
            XmlWriterExtension.WriteElementStringAsBooleanWithDefault(writer, "OpcDataAccess20", XmlNs,
                OpcDataAccess20, false);
            XmlWriterExtension.WriteElementStringAsBooleanWithDefault(writer, "OpcDataAccess30", XmlNs,
                OpcDataAccess30, false);
            XmlWriterExtension.WriteElementStringAsBooleanWithDefault(writer, "OpcAlarmsAndEvents10", XmlNs,
                OpcAlarmsAndEvents10, false);
            XmlWriterExtension.WriteElementStringAsBooleanWithDefault(writer, "OpcXmlDataAccess10", XmlNs,
                OpcXmlDataAccess10, false);
        }
    }
}
