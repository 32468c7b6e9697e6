using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Provides a member name editor for the Arguments property.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ArgumentsMemberPathEditor : MemberPathEditor
{


protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
{
    if (provider == null)
    {
        return null;
    }

    // Try to get edit service from the context...
    IWindowsFormsEditorService editorService = GetAndRememberEditorService(provider);
    // ...or, without it, keep the value.
    if (editorService == null)
    {
        // Without an editor service no member list can be offered, so the value stays unchanged.
        return value;
    }

    // Determine the Arguments Type
    ISet<Type> argumentsTypes = null;
    // The argument types come from an "ArgumentsTypes" property found through the provider; if
    // none is found, the base editor handles the value.
    DesignUtilities.FindPropertyValueInContext(provider, "ArgumentsTypes", ref argumentsTypes);
    if (argumentsTypes == null)
        return base.UnsafeEditValue(context, provider, value);

    // The value is always treated as a value target, never an event source, whatever the caller
    // passes.
    MemberNameEditor.MemberEditorParameters parameters = CreateParameters(true, false,
        BindingFlags.Instance | BindingFlags.Public);

    List<MemberInfo> arrayList = new List<MemberInfo>();

    if (argumentsTypes.Count == 1)
    {
        // With a single type there is nothing to intersect, so all its members are offered
        // directly; a null entry leaves the list empty.
        Type argumentsType = argumentsTypes.ElementAt(0);
        // Quick solution, when there is a single type. Otherwise, type union algorithm is used.
        if (argumentsType != null)
            arrayList.AddRange(this.GetMembers(argumentsType, parameters));
    }
    else
    {
        // Algorithm to find a union (or rather, an intersection) of the member infos. To be useful, it must work at a sort-of
        // type-based level.
        List<MemberInfo> allMembers = new List<MemberInfo>();
        // Null until the first non-null type is seen, so that type's names seed the intersection
        // instead of intersecting with an empty set.
        Dictionary<string, bool> memberNames = null;
        foreach (Type argumentsType in argumentsTypes)
        {
            if (argumentsType != null)
            {
                MemberInfo[] members = this.GetMembers(argumentsType, parameters).ToArray();
                allMembers.AddRange(members);

                Dictionary<string, bool> currentNames = new Dictionary<string, bool>();
                foreach (MemberInfo member in members)
                {
                    string name = member.Name;
                    // Overloads share a name, so duplicates are skipped to keep Add from throwing.
                    if (!currentNames.ContainsKey(name))
                        currentNames.Add(name, true);
                }

                if (memberNames == null)
                    memberNames = currentNames;
                else
                {
                    // Only names present in every type seen so far survive. With types A {X, Y}
                    // and B {Y, Z}, just Y remains.
                    Dictionary<string, bool> newMemberNames = new Dictionary<string, bool>();
                    foreach (string name in memberNames.Keys)
                    {
                        if (currentNames.ContainsKey(name))
                            newMemberNames.Add(name, true);
                    }
                    memberNames = newMemberNames;
                }
            }
        }

        // Stays null when the set is empty or holds only nulls, and then no members are offered.
        if (memberNames != null)
        {
            // Every surviving member from every type is kept, but a member equal by name, kind,
            // parameters and return type is added only once. Same-named members that differ in
            // signature all appear.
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

    // The type, source and extender arguments are passed as null because the members come from the
    // argument types, not from a target object.
    return ShowInput(editorService, value, arrayList, null, null, null, null, null, parameters);

}

protected override MemberTypes GetFinalMemberTypeFilter(bool isValueTarget, bool isEventSource)
{
    // Fields, methods and properties may be chosen, though properties are shown by default.
    return MemberTypes.Field | MemberTypes.Method | MemberTypes.Property;
}

protected override MemberTypes GetDefaultMemberTypeFilter(object targetObject, object sourceObject)
{
    return MemberTypes.Property;
}

/// <summary>
/// Treats members of different types as the same entry when name, member kind, parameter list and
/// returned type match.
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
    /// Hashes by name only, which is consistent with Equals because equal members always share a
    /// name.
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
