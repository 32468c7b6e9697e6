using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LinqPad;

/// <summary>
/// Class <c>CustomMember</c> is an internal class for customizing the Dump() method calls.
/// </summary>
/// <remarks>
/// This is intended for doing <see href="http://www.LinqPad.net">LINQPad</see> customizing,
/// primarily for classes that cannot be referenced by the particular LINQPad query,
/// and thus the LINQPad customization cannot be done explicitly in such query.
/// </remarks>
/// <seealso cref="CustomMember.Provider"/>
internal class CustomMember
{
    /// <summary>
    /// Private constructor.
    /// </summary>
    private CustomMember()
    {
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// Retrieves names of the non-static properties for the type of <paramref name="instance"/>.
    /// </summary>
    [NotNull]
    public IEnumerable<string> GetNames([NotNull] object instance)
    {
        // GetNames, GetTypes and GetValues use the same cached list, so their results line up
        // position by position.
        return GetMemberInfoList(instance).Select(GetMemberName);
    }

    /// <summary>
    /// Retrieves data types of the non-static properties for the type of <paramref name="instance"/>.
    /// </summary>
    [NotNull]
    public IEnumerable<Type> GetTypes([NotNull] object instance)
    {
        return GetMemberInfoList(instance).Select(info => info.GetDataType());
    }

    /// <summary>
    /// Retrieves the values of non-static properties for the type of <paramref name="instance"/>.
    /// </summary>
    [NotNull]
    public IEnumerable<object?> GetValues([NotNull] object instance)
    {
        // Reads each member on every call. Values are not cached, only the member list.
        return GetMemberInfoList(instance).Select(info => info.GetValue(instance, null));
    }

    [ItemNotNull]
    [NotNull]
    private IList<MemberInfo> GetMemberInfoList([NotNull] object instance)
    {
        // Keyed by the runtime type, so a subclass gets its own entry and member set.
        var type = instance.GetType();
        // Provider is a shared static instance, and Dictionary is not thread-safe, so lookup and
        // insert happen under one lock.
        lock (_synchronize)
        {
            if (!_memberInfoDictionary.TryGetValueWithCheck(type, out IList<MemberInfo>? list))
            {
                // ToList runs the reflection and filter once per type. Caching the lazy query
                // would repeat that work on every call.
                list = ObtainMemberInfos(type).ToList();
                _memberInfoDictionary.AddNew(type, list);
            }
            // Callers share the cached list after the lock is released, so it must not be
            // modified.
            return list;
        }
    }

    [NotNull]
    private string GetMemberName([NotNull] MemberInfo memberInfo)
    {
        return memberInfo.GetDisplayName();
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [ItemNotNull]
    [NotNull]
    private IEnumerable<MemberInfo> ObtainMemberInfos([NotNull] Type type)
    {
        return type.GetDataMembers().Where(ShouldShowMember);
    }

    private bool ShouldShowMember([NotNull] MemberInfo memberInfo)
    {
        // Use LinqPadVisibleAttribute, if present
        var attribute = memberInfo.SelectSingleCustomAttribute<LinqPadVisibleAttribute>();
        // The attribute decides in both directions. It can hide a property or show a member that
        // is not a property.
        if (attribute != null) return attribute.LinqPadVisible;

        // By default show public containment members ("data members" in LINQPad terms)
        return memberInfo.IsProperty() &&
            !((PropertyInfo)memberInfo).IsStatic();
    }


    /// <summary>
    /// Grows by one entry per distinct runtime type and is never cleared.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<Type, IList<MemberInfo>> _memberInfoDictionary = [];

    /// <summary>
    /// The custom members object
    /// </summary>
    [NotNull]
    public static readonly CustomMember Provider = new();

    [NotNull]
    private readonly object _synchronize = new();
}
