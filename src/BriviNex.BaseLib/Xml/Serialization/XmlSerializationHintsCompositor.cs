/*
 * Merges the namespace hints of several composed hint objects into one sequence, joining each
 * object's namespaces and dropping duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Data;


namespace BriviNex.BaseLib.Xml.Serialization
{
    internal class XmlSerializationHintsCompositor : InterfaceCompositorBase<IXmlSerializationHints>, IXmlSerializationHints
    {
        /// <summary>
        /// The query is lazy and runs again on each enumeration, so later changes to any source's
        /// namespaces show up here.
        /// </summary>
        public IEnumerable<XmlQualifiedName> Namespaces =>
            Interfaces.SelectMany(hints => hints.Namespaces).Distinct();
    }
}
