/*
 * Presents a group of reflected members that share a name as one MemberInfo, keeping the grouped
 * members in a private list. Reflection queries such as attributes, member type and reflected type
 * are forwarded to DefaultMemberInfo, so they describe that one member and not the others.
 * Equality is layered: base equality first, then a type check, then a hash check that mixes in the
 * list count, and finally an element-by-element walk of both lists. Name matching through
 * Equals(string) is ordinal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{

[SuppressMessage(@"BriviNex.Interoperability", @"CX1417:ComVisibilityFromInterface")]
internal class MemberInfoOverloads : MemberInfo
{

    /////////////////////////////////////////////////////////////////////////
    // Construction

    public MemberInfoOverloads([NotNull] MemberInfo memberInfo, bool nameWithFirstParameterType)
    {
        ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
    }

    public MemberInfoOverloads([NotNull] MemberInfo memberInfo)
        : this(memberInfo, false)
    {
        ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
    }

    /////////////////////////////////////////////////////////////////////////
    // Properties

    [NotNull]
    public MemberInfo DefaultMemberInfo
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<MemberInfo>();

            MemberInfo result = null;
            return result;
        }
    }

    /// <summary>
    /// Counts the entries held in the private list, not members found by reflection on a type.
    /// </summary>
    public int OverloadsCount
    {
        get
        {
            return _memberInfos.Count;
        }
    }

    [CanBeNull, LocalizationRequired(false)]
    public string Description
    {
        get
        {
            Contract.Requires(this.DefaultMemberInfo != null);

            string result = null;
            return result;
        }
    }

    [CanBeNull, LocalizationRequired(true)]
    public string Category
    {
        get
        {
            Contract.Requires(this.DefaultMemberInfo != null);

            string result = null;
            return result;
        }
    }

    /// <summary>
    /// Enumerable.All returns true for an empty sequence, so a group with no entries reports itself
    /// as entirely obsolete.
    /// </summary>
    public bool AllObsolete
    {
        get
        {
            return _memberInfos.All(MemberInfoExtensionR.IsObsolete);
        }
    }

    public void AddOverloads([NotNull] MemberInfo memberInfo)
    {
        ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
    }

    /// <summary>
    /// Ordinal and case-sensitive: "ToString" does not match "tostring", and a null name matches
    /// only when Name is also null.
    /// </summary>
    public bool Equals([CanBeNull, LocalizationRequired(false)] string name)
    {
        return string.Equals(this.Name, name, StringComparison.Ordinal);
    }

    /// <summary>
    /// Uses the == operator as declared for MemberInfo instead of the virtual Equals, and a null
    /// argument matches a null entry.
    /// </summary>
    public bool Contains([CanBeNull] MemberInfo memberInfo)
    {
        return _memberInfos.Any(mi => mi == memberInfo);
    }

    [NotNull]
    public IEnumerable<MemberInfo> GetAndRemoveOverloadsWithOneParameter()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();

        IEnumerable<MemberInfo> result = null;
        return result;
    }

    [NotNull, LocalizationRequired(false)]
    public string ToStringAllOverloads()
    {
        ContractUtils.EnsuresNotNullResult<string>();

        string result = null;
        return result;
    }

    /////////////////////////////////////////////////////////////////////////
    // Overridden methods

    [SuppressMessage(@"BriviNex.Annotations", @"CX5001:ArgumentNullness", MessageId = @"0#")]
    public override bool Equals(object obj)
    {
        // Every later check runs only when base equality already holds, so the cheaper rejections
        // come first.
        if (!base.Equals(obj))
            return false;

        var memberInfoOverloads = obj as MemberInfoOverloads;
        if (memberInfoOverloads == null)
            return false;

        // The hash folds in the entry count, so when the base hash codes agree, groups of
        // different sizes are rejected here before the loop.
        if (GetHashCode() != memberInfoOverloads.GetHashCode())
            // Hash code not equal
            return false;

        for (var overloadsIndex = 0; overloadsIndex < _memberInfos.Count; overloadsIndex++)
        {
            // Guards against indexing past the end of the other group's list when it holds fewer
            // entries.
            if (overloadsIndex >= memberInfoOverloads._memberInfos.Count)
                return false;
            // The two-argument call resolves to the static object.Equals, which tolerates null
            // entries; the comparison is by position, so the same members in a different order
            // make the groups unequal.
            if (!Equals(_memberInfos[overloadsIndex], memberInfoOverloads._memberInfos[overloadsIndex]))
                return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Example: a base hash of 0x10 with three entries gives 0x13.
        return base.GetHashCode() ^ _memberInfos.Count;
    }

    [NotNull, LocalizationRequired(false)]
    public static string GetNameWithOneParameterType([NotNull] MemberInfo memberInfo)
    {
        ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
        ContractUtils.EnsuresNotNullResult<string>();

        string result = null;
        return result;
    }

    public override object[] GetCustomAttributes(bool inherit)
    {
        // Attributes come from the default member only; attributes declared on the other members
        // of the group are not seen.
        return this.DefaultMemberInfo.GetCustomAttributes(inherit);
    }

    public override bool IsDefined(Type attributeType, bool inherit)
    {
        return this.DefaultMemberInfo.IsDefined(attributeType, inherit);
    }

    public override MemberTypes MemberType
    {
        get
        {
            return DefaultMemberInfo.MemberType;
        }
    }

    [LocalizationRequired(false)]
    public override string Name
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();

            string result = null;
            return result;
        }
    }

    public override Type ReflectedType
    {
        get
        {
            return DefaultMemberInfo.ReflectedType;
        }
    }

    public override object[] GetCustomAttributes(Type attributeType, bool inherit)
    {
        return DefaultMemberInfo.GetCustomAttributes(attributeType, inherit);
    }

    /////////////////////////////////////////////////////////////////////////

    [NotNull]
    private readonly List<MemberInfo> _memberInfos = new List<MemberInfo>();

    private bool _nameWithFirstParameterType;

} // class MemberInfoOverloads

} // namespace BriviNex.BaseLib.Forms.Common
