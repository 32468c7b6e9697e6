using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp;

/// <summary>
/// Represents a method that attempts to find a serializer in a cache of serializers.
/// </summary>
[ComVisible(false)]
public delegate void SerializerCacheDelegate([NotNull] Type type, [CanBeNull] XmlAttributeOverrides? overrides, [CanBeNull, ItemNotNull] Type[]? types,
    [CanBeNull] XmlRootAttribute? root, [CanBeNull] string? defaultNamespace);
