/*
 * Declares a source of XML namespace hints for serialization. The InterfaceCompositor attribute
 * names a compositor type for this interface.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml.Serialization
{
    /// <include file='CodeDoc/IXmlSerializationHints_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/IXmlSerializationHints.xml' path='doc/target[@name="class"]/*' />
    [ContractClass(typeof(IXmlSerializationHintsContract))]
    [ComVisible(false)]
    [BriviNex.BaseLib.Composition.InterfaceCompositor(typeof(XmlSerializationHintsCompositor))]
    public interface IXmlSerializationHints
    {
        /// <summary>
        /// Never null. Each XmlQualifiedName pairs a name with a namespace URI, the same shape
        /// XmlSerializerNamespaces accepts in its constructor.
        /// </summary>
        [NotNull]
        IEnumerable<XmlQualifiedName> Namespaces
        {
            get;
        }
    }
}
