using System;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Xml.Extensions;


namespace BriviNex.BaseLib.Xml.Utilities
{
    /// <summary>
    /// Defines helper methods for the <see cref="XmlElement"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class XmlElementUtilities
    {
        #region Public methods - other
        /// <summary>
        /// Creates the root XML element from the specified XML text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>New instance of the <see cref="XmlElement"/> class.</returns>
        /// <exception cref="XmlException">No root exists in the XML document.</exception>
        [NotNull]
        public static XmlElement Create([NotNull] string text)
        {
            Always.RequiresNotNull(text, nameof(text));

            var xmlDocument = new XmlDocument();
            // Malformed text makes LoadXml itself throw XmlException.
            xmlDocument.LoadXml(text);
            var xmlElement = xmlDocument.DocumentElement;
            // Guards against a document that loaded without a root element and reports it with the
            // same exception type.
            if (xmlElement == null)
                throw new XmlException("No root exists in the XML document.").SetErrorId("BriviNex.{5CB57021}");
            return xmlElement;
        }

        /// <summary>
        /// Tries to create the root XML element from the specified XML text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="xmlElement">When the method succeeds, set to the new instance of the <see cref="XmlElement" /> class; otherwise set to <c>null</c>.</param>
        /// <returns>
        /// When the method fails, contains an exception object representing the failure (for example, <see cref="XmlException"/> if no root exists in the XML document;
        /// Otherwise, returns <c>null</c>.
        /// </returns>
        [CanBeNull]
        public static Exception TryCreate([NotNull] string text, [CanBeNull] out XmlElement xmlElement)
        {
            Always.RequiresNotNull(text, nameof(text));

            // Set first, so every failure path leaves the out value null.
            xmlElement = null;

            var xmlDocument = new XmlDocument();
            // Load failures come back as a returned exception instead of being thrown.
            var exception = xmlDocument.TryLoadXml(text);
            if (exception != null)
                return exception;
            var newXmlElement = xmlDocument.DocumentElement;
            if (newXmlElement == null)
                return new XmlException("No root exists in the XML document.").SetErrorId("BriviNex.{9E1BCB79}");
            // Assigned only after every check has passed.
            xmlElement = newXmlElement;

            return null;
        }
        #endregion
    }
}
