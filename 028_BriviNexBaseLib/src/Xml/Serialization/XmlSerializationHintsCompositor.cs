/*
 * Merges the namespace hints of several IXmlSerializationHints implementations into one sequence,
 * exposing them as a single IXmlSerializationHints.
 */
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Xml.Serialization
{
    /// <summary>
    /// Exclude.
    /// </summary>
    internal class XmlSerializationHintsCompositor : InterfaceCompositorBase<IXmlSerializationHints>, IXmlSerializationHints
    {
        public IEnumerable<System.Xml.XmlQualifiedName> Namespaces
        {
            get
            {
                // Flattens the namespaces in the order of Interfaces and drops repeated qualified
                // names; the query is lazy, so it re-runs on each enumeration.
                return Interfaces.SelectMany(hints => hints.Namespaces).Distinct();
            }
        }
    }
}
