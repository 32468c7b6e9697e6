using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp;

/// <summary>
/// A cache of <see cref="XmlSerializer"/> instances.
/// </summary>
/// <remarks>
/// The framework caches the serializers (and their generated assemblies) only for the simplest constructor
/// overloads; the other overloads generate a new assembly on every call. This cache keeps one serializer per
/// distinct set of constructor arguments, keyed by <see cref="CacheKeyFactory.MakeKey"/>.
/// </remarks>
/// <threadsafety static="true" instance="true"/>
[ComVisible(false)]
public sealed class XmlSerializerCache
{
	private XmlSerializerCache()
	{
	}

	/// <summary>
	/// The shared instance of the cache.
	/// </summary>
	[NotNull]
	public static XmlSerializerCache Instance { get; } = new XmlSerializerCache();

	/// <summary>
	/// Gets a serializer for the given type.
	/// </summary>
	[NotNull]
	public XmlSerializer GetSerializer([NotNull] Type type) => GetSerializer(type, null, null, null, null);

	/// <summary>
	/// Gets a serializer for the given type and XML root.
	/// </summary>
	[NotNull]
	public XmlSerializer GetSerializer([NotNull] Type type, [CanBeNull] XmlRootAttribute? root) =>
		GetSerializer(type, null, null, root, null);

	/// <summary>
	/// Gets a serializer for the given type, attribute overrides, extra types, XML root and default namespace.
	/// </summary>
	[NotNull]
	public XmlSerializer GetSerializer(
		[NotNull] Type type,
		[CanBeNull] XmlAttributeOverrides? overrides,
		[CanBeNull, ItemNotNull] Type[]? types,
		[CanBeNull] XmlRootAttribute? root,
		[CanBeNull] string? defaultNamespace)
	{
		Always.RequiresNotNull(type, nameof(type));

		string key = CacheKeyFactory.MakeKey(type, overrides, types, root, defaultNamespace);
		// Two threads may both construct a serializer for a new key; only one of them is kept.
		return _serializers.GetOrAdd(key, _ =>
			new XmlSerializer(type, overrides, types ?? Type.EmptyTypes, root, defaultNamespace));
	}

	[NotNull]
	private readonly ConcurrentDictionary<string, XmlSerializer> _serializers =
		new ConcurrentDictionary<string, XmlSerializer>(StringComparer.Ordinal);
}
