/*
 * Declares the Code Contracts postcondition that every IXmlSerializationHints implementation must
 * meet: its Namespaces property must not return null.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Xml;

namespace BriviNex.BaseLib.Xml.Serialization
{
    // Not for public consumption; therefore internal.
    // ReSharper disable InconsistentNaming
    [ContractClassFor(typeof(IXmlSerializationHints))]
    internal abstract class IXmlSerializationHintsContract : IXmlSerializationHints
    {
        public IEnumerable<XmlQualifiedName> Namespaces
        {
            get
            {
                // An empty sequence satisfies this postcondition; only a null result breaks it.
                Contract.Ensures(Contract.Result<IEnumerable<XmlQualifiedName>>() != null);
                return default(IEnumerable<XmlQualifiedName>);
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
