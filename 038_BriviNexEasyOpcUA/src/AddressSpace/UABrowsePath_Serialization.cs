namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Used namespaces

    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Parsing;

    #endregion

    /// <content>
    /// A part of the <see cref="UABrowsePath"/> class contains serialization code.
    /// </content>
    public partial class UABrowsePath
    {
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Runs only on the binary deserialization path; the XML read path does not set this
            // flag.
            _constructed = true;
        }

        /// <summary>
        /// Deserializes the object from an XML element.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read data from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base class reads its elements first, so the order must stay the same as in
            // WriteXmlElement.
            base.ReadXmlElement(reader);

            // A missing element falls back to the default value, which matches the write side,
            // since that side leaves out default values.
            StartingNodeId = XmlReaderExtension.DeserializeWithDefault<UANodeId>(reader, "StartingNodeId", XmlNs, DefaultStartingNodeId);
            // A missing Elements element gives an empty collection, so Elements is never null
            // after reading XML.
            Elements = XmlReaderExtension.DeserializeWithDefault<UABrowsePathElementCollection>(reader, "Elements", XmlNs, new UABrowsePathElementCollection());
        }

        /// <summary>
        /// Serializes the object as an XML element.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> to write data to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The write order must match ReadXmlElement: StartingNodeId first, then Elements.
            XmlWriterExtension.SerializeWithDefault<UANodeId>(writer, "StartingNodeId", XmlNs, StartingNodeId, DefaultStartingNodeId);

            // An empty collection is left out of the XML, and reading it back produces an empty
            // collection again, so an empty path survives the round trip.
            if (ShouldSerializeElements())
                XmlWriterExtension.Serialize(writer, "Elements", XmlNs, Elements);
        }

        #region Support for RuntimePropertyInspector

        /// <summary>
        /// Implements the <c>Reset_Elements</c> (Clear) behavior of the <c>Elements</c> property.
        /// </summary>
        protected void ResetElements()
        {
            // Assigns a fresh collection instead of clearing the current one, so any other holder
            // of the old collection is not affected.
            Elements = new UABrowsePathElementCollection();
        }

        /// <summary>
        /// Determines whether the <c>Elements</c> property should be serialized.
        /// </summary>
        /// <returns>
        /// True if the <c>Elements</c> property instance should be serialized.
        /// </returns>
        protected bool ShouldSerializeElements()
        {
            return Elements.Count != 0;
        }

        /// <summary>
        /// Implements the <c>Reset_StartingNodeId</c> (Clear) behavior of the <c>StartingNodeId</c> property.
        /// </summary>
        protected void ResetStartingNodeId()
        {
            StartingNodeId = DefaultStartingNodeId;
        }

        /// <summary>
        /// Determines whether the <c>StartingNodeId</c> property should be serialized.
        /// </summary>
        /// <returns>
        /// True if the <c>StartingNodeId</c> property instance should be serialized.
        /// </returns>
        protected bool ShouldSerializeStartingNodeId()
        {
            // Uses the == operator, so this compares values, not references.
            return StartingNodeId != DefaultStartingNodeId;
        }

        #endregion

        /// <summary>
        /// XML namespace of the persistence document.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Creates a copy of current <see cref="UABrowsePath"/> instance.
        /// </summary>
        /// <returns>
        /// The copy of current instance.
        /// </returns>
        [NotNull]
        private UABrowsePath Clone()
        {
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Provides internal <see cref="ToString()"/> method implementation.
        /// </summary>
        /// <returns>
        /// A string representation of the object.
        /// </returns>
        [NotNull]
        private string InternalToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }
}
