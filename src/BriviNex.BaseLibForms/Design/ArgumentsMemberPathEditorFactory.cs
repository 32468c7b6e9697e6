/*
 * Supplies the member list that the Arguments member-path editor offers for a set of argument
 * types. With one type, the list is that type's members. With several types, it keeps only the
 * members whose name occurs in every type. It then drops duplicates using a comparer that checks
 * name, member kind, parameter string and returned type. Parameters are always built as a value
 * target that is not an event source. The final filter allows fields, methods and properties, and
 * the default filter shows properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Design
{

[ComVisible(false)]
public class ArgumentsMemberPathEditorFactory : MemberPathEditorFactory
{

    [NotNull]
    [ItemNotNull]
    private readonly ISet<Type> _argumentsTypes;


public ArgumentsMemberPathEditorFactory(
    [CanBeNull] object targetObject, [CanBeNull] object sourceObject,
    [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider,
    [CanBeNull] Type objectType, BindingFlags bindingFlags, [NotNull] [ItemNotNull] ISet<Type> argumentsTypes)
    : base(targetObject, sourceObject, extenderProvider, extenderEventProvider, objectType, bindingFlags)
{
    Always.RequiresAllNotNull(argumentsTypes, nameof(argumentsTypes));

    // The caller's set is kept by reference rather than copied, so later changes to it show up in
    // GetMembersI.
    _argumentsTypes = argumentsTypes;
}

public override MemberTypes DefaultMemberTypeFilter => MemberTypes.Property;

protected override IEnumerable<MemberInfo> GetMembersI(MemberNameEditorFactory.MemberEditorParameters parameters)
{
    Always.RequiresNotNull(parameters, nameof(parameters));

    List<MemberInfo> arrayList = new List<MemberInfo>();

    // A set of zero types takes the else branch: memberNames stays null and an empty list is
    // returned.
    if (_argumentsTypes.Count == 1)
    {
        Type argumentsType = _argumentsTypes.ElementAt(0);
        // Quick solution, when there is a single type. Otherwise, type union algorithm is used.
        arrayList.AddRange(this.GetMembersI(argumentsType, parameters));
    }
    else
    {
        // Algorithm to find a union (or rather, an intersection) of the member infos. To be useful, it must work at a sort-of
        // type-based level.
        List<MemberInfo> allMembers = new List<MemberInfo>();
        // Holds the running intersection of names. It stays null until the first type is seen, so
        // that type's names become the starting set.
        Dictionary<string, bool> memberNames = null;
        foreach (Type argumentsType in _argumentsTypes)
        {
            MemberInfo[] members = this.GetMembersI(argumentsType, parameters).ToArray();
            allMembers.AddRange(members);

            // The dictionary works only as a set of names, and its bool values are never read.
            // Overloads that share a name count once.
            Dictionary<string, bool> currentNames = new Dictionary<string, bool>();
            foreach (MemberInfo member in members)
            {
                string name = member.Name;
                if (!currentNames.ContainsKey(name))
                    currentNames.Add(name, true);
            }

            // Example: type A has X, Y and Z, and type B has Y, Z and W. After A the names are {X,
            // Y, Z}; after B they are {Y, Z}, so X and W are left out.
            if (memberNames == null)
                memberNames = currentNames;
            else
            {
                Dictionary<string, bool> newMemberNames = new Dictionary<string, bool>();
                foreach (string name in memberNames.Keys)
                {
                    if (currentNames.ContainsKey(name))
                        newMemberNames.Add(name, true);
                }
                memberNames = newMemberNames;
            }
        }

        if (memberNames != null)
        {
            // allMembers keeps the order in which the set yields its types, so among members the
            // comparer treats as equal, the first one seen is kept. A.Y and B.Y both stay only if
            // they differ in kind, parameters or returned type.
            foreach (MemberInfo member in allMembers)
            {
                if (memberNames.ContainsKey(member.Name) &&
                    !arrayList.Contains(member, new ArgumentsMemberInfoEqualityComparer()))
                {
                    arrayList.Add(member);
                }
            }
        }

    }
    return arrayList;
}

protected override MemberNameEditorFactory.MemberEditorParameters CreateParameters(bool isValueTarget, bool isEventSource,
    BindingFlags bindingFlags)
{
    // The incoming flags are ignored, so argument members are always offered as value targets and
    // never as event sources.
    return base.CreateParameters(true, false, bindingFlags);
}

protected override MemberTypes GetFinalMemberTypeFilterInternal(bool isValueTarget, bool isEventSource)
{
    return MemberTypes.Field | MemberTypes.Method | MemberTypes.Property;
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// Two members match when their name, MemberType, parameter string and returned type are all equal.
/// For example, an int property Count on two types collapses to one entry.
/// </summary>
private class ArgumentsMemberInfoEqualityComparer : IEqualityComparer<MemberInfo>
{
    public bool Equals(MemberInfo x, MemberInfo y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        // Any of them is null => is false.
        if ((x == null) || (y == null))
        {
            return false;
        }

        // Compare names
        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (ObjectUtilities.IsFalse(string.Equals(x.Name, y.Name)))
        {
            return false;
        }

        // Compare member types
        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (ObjectUtilities.IsFalse(x.MemberType == y.MemberType))
        {
            return false;
        }

        // Compare parameters
        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (!string.Equals(x.GetParametersString(false, null, false), y.GetParametersString(false, null, false)))
        {
            return false;
        }

        // Compare returned types
        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (x.GetReturnedType() != y.GetReturnedType())
        {
            return false;
        }

        // Everything is same.
        return true;
    }

    /// <summary>
    /// Only the name is hashed, which is consistent with Equals because matching members always
    /// share a name. A null member hashes to 0.
    /// </summary>
    public int GetHashCode([CanBeNull] MemberInfo obj)
    {
        if (obj == null)
        {
            return 0;
        }
        return obj.Name.GetHashCode();
    }
}

}

}
