/*
 * Wraps an XML Schema type dictionary that has already been parsed into an XDocument, together
 * with its XmlNamespaceManager and the node descriptor held by the base class. The descriptor goes
 * through Check.PassThroughNonNull before reaching the base constructor. Namespace reads the
 * schema root's targetNamespace, and ToString pairs it with the descriptor.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using System.Xml;
using System.Xml.Linq;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    internal sealed class UAXmlSchemaDataTypeDictionaryEntry : UADataTypeDictionaryEntry
    {
        /// <summary>
        /// The XML document.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly XDocument _xDocument;

        /// <summary>
        /// Kept beside the document and returned unchanged by the XmlNamespaceManager property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly XmlNamespaceManager _xmlNamespaceManager;

        /// <summary>
        /// Creates and instance of this class.
        /// </summary>
        /// <param name="descriptor">The descriptor used to retrieve the XML schema.</param>
        /// <param name="xDocument">The XML document.</param>
        /// <param name="xmlNamespaceManager">The XML namespace manager.</param>
        public UAXmlSchemaDataTypeDictionaryEntry([NotNull] UAModelNodeDescriptor descriptor, [NotNull] XDocument xDocument, [NotNull] XmlNamespaceManager xmlNamespaceManager)
            : base(Check.PassThroughNonNull(descriptor, "descriptor"))
        {
            _xDocument = xDocument;
            _xmlNamespaceManager = xmlNamespaceManager;
        }

        [NotNull]
        public string Namespace
        {
            // The attribute is looked up by an unqualified name, and a missing root or attribute
            // yields an empty string. For example, a root with targetNamespace="urn:a" gives
            // "urn:a".
            get { return _xDocument.Root?.Attribute("targetNamespace")?.Value ?? ""; }
        }

        [NotNull]
        public XDocument XDocument
        {
            get { return _xDocument; }
        }

        [NotNull]
        public XmlNamespaceManager XmlNamespaceManager
        {
            get { return _xmlNamespaceManager; }
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            // With an empty namespace the text starts with " -> ".
            return $"{Namespace} -> {Descriptor}";
        }

        #region Object invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
