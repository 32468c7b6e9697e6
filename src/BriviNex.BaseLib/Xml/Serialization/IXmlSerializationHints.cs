using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Xml.Serialization.Mvp;

namespace BriviNex.BaseLib.Xml.Serialization;

/// <summary>
/// Provides hints to the <see cref="XmlSerializationWrapper"/> regarding how to
/// dynamically handle the serialized/deserialized interface.
/// </summary>
// ReSharper disable once CA1711 // Identifiers should not have incorrect suffix
[ComVisible(false)]
[InterfaceCompositor(typeof(XmlSerializationHintsCompositor))]
public interface IXmlSerializationHints
{
    #region Properties

    /// <summary>
    /// Never null. Each XmlQualifiedName pairs a prefix with a namespace for the serializer to
    /// declare.
    /// </summary>
    [NotNull]
    IEnumerable<XmlQualifiedName> Namespaces { get; }

    #endregion
}
