using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Xml.Serialization;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <include file='CodeDoc/SerializerCacheDelegate.xml' path='doc/target[@name="type-Syntax"]/*' />
    /// <include file='CodeDoc/SerializerCacheDelegate_T.xml' path='doc/target[@name="type-DocComplete"]/*' />
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [ComVisible(false)]
    public delegate void SerializerCacheDelegate(
        [NotNull] Type type,
        [CanBeNull] XmlAttributeOverrides overrides, [CanBeNull] Type[] types,
        [CanBeNull] XmlRootAttribute root, [CanBeNull] string defaultNamespace);
}
