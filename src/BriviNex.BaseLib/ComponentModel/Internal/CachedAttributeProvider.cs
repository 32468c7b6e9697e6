/*
 * Caches the attribute array built by a creator function and reuses it while two versions stay
 * unchanged: the store version read from the supplied function on each call, and the version
 * carried by a VersionedValue argument.
 */
using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides attributes retrieved by a function and caches the attributes as long as
/// the version value is unchanged.
/// </summary>
internal class CachedAttributeProvider : IAttributeProvider
{

    private Guid _lastVersion = Guid.Empty;
    private Guid _lastValueVersion = Guid.Empty;
    [CanBeNull]
    [ItemNotNull]
    private Attribute[] _attributes;

    [NotNull]
    private readonly Func<Guid> _version;
    [NotNull]
    private readonly Func<object, Attribute[]> _attributeCreator;

    public CachedAttributeProvider([NotNull] Func<Guid> version, [NotNull] Func<object, Attribute[]> attributesCreator)
    {
        _version = version;
        _attributeCreator = attributesCreator;
    }

    public Attribute[] GetAttributes(object value)
    {
        var version = _version.Invoke();
        var valueVersion = Guid.Empty;

        if (value is VersionedValue versionedValue)
        {
            valueVersion = versionedValue.Version;
            value = versionedValue.Value;
        }

        // A plain value, or a VersionedValue holding Guid.Empty, leaves valueVersion empty and
        // always rebuilds. Two calls carrying version A under an unchanged store version reuse the
        // array on the second call. The value itself is never compared.
        if ((_lastVersion != version) || (valueVersion == Guid.Empty) || (_lastValueVersion != valueVersion))
        {
            // Cache is invalid now
            _lastVersion = version;
            _lastValueVersion = valueVersion;
            _attributes = _attributeCreator(value);
        }

        // A creator that returns null yields an empty array, although the null is what stays
        // cached.
        return _attributes ?? Array.Empty<Attribute>();
    }

}

}
