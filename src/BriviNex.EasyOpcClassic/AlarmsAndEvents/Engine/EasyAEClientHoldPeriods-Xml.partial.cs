using System.Diagnostics.CodeAnalysis;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    partial class EasyAEClientHoldPeriods
    {
        #region Xml Serialization

        /// <summary>
        /// Deserializes the start tag, attributes, element content and the corresponding end tag of XML. 
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.
        /// The reader should be positioned on a start tag, or an empty element.</param>
        /// <remarks>
        /// The method is used by <see cref="System.Xml.Serialization.IXmlSerializable.ReadXml"/>
        /// and <see cref="XmlParametersSerializer.Deserialize{T}(System.Xml.XmlReader)"/>.
        /// If the method follows the above rules, <c>true</c> can be passed to
        /// the <c>wrapInDataContract</c> parameters and the deserialization will work.
        /// </remarks>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            #region Parameter check
            // This is NoContract, not ContractUtils, like the other serialization paths.
            NoContract.RequiresNotNull(reader, nameof(reader));
            #endregion

            // The base class reads its elements first. The order must match WriteXmlElement,
            // because the reader moves forward through the elements one at a time.
            base.ReadXmlElement(reader);
            // DefaultServerDetach is passed as the fallback, which matches the default the writer
            // passes. Assigning through the property raises PropertyChanged if the value read
            // differs.
            ServerDetach = reader.ReadElementContentAsIntWithDefault("ServerDetach", XmlNs, DefaultServerDetach);
        }

        /// <summary>
        /// Serializes the attributes and element content of XML.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        /// <remarks>
        /// The method is used by <see cref="System.Xml.Serialization.IXmlSerializable.WriteXml"/>
        /// and <see cref="XmlParametersSerializer.Serialize{T}(System.IO.Stream, T,bool)"/>.
        /// If the method follows the above rules, <c>true</c> can be passed to
        /// the <c>wrapInDataContract</c> parameters and the serialization will work.
        /// </remarks>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            #region Parameter check
            NoContract.RequiresNotNull(writer, nameof(writer));
            #endregion

            base.WriteXmlElement(writer);
            // The element name, namespace and default must stay identical to those in
            // ReadXmlElement, or a round trip will lose or misread the value.
            writer.WriteElementStringAsIntWithDefault("ServerDetach", XmlNs, ServerDetach, DefaultServerDetach);
        }

        /// <summary>The XML namespace used for the elements of this object.</summary>

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string _Result = default(string);
                return _Result;
            }
        }

        #endregion
    }

    #endregion
}
