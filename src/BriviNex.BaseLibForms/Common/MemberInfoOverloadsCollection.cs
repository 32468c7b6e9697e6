/*
 * Collects reflected members into entries looked up by name, so members that share a name gather
 * as overloads of one entry instead of becoming separate entries. Lookup is a linear scan in
 * insertion order.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common;

internal class MemberInfoOverloadsCollection : List<MemberInfoOverloads>
{
    public void AddMemberInfo([NotNull] MemberInfo memberInfo)
    {
        MemberInfoOverloads index = FindByName(memberInfo.Name);
        if (index != null)
        {
            index.AddOverloads(memberInfo);
        }
        else
        {
            Add(new MemberInfoOverloads(memberInfo));
        }
    }

    public void AddMemberInfoWithOneParameter([NotNull] MemberInfo memberInfo)
    {
        // The entry is looked up by the string GetNameWithOneParameterType returns rather than by
        // the plain member name.
        string withOneParameterType = MemberInfoOverloads.GetNameWithOneParameterType(memberInfo);
        MemberInfoOverloads index = FindByName(withOneParameterType);
        if (index != null)
        {
            index.AddOverloads(memberInfo);
        }
        else
        {
            Add(new MemberInfoOverloads(memberInfo, true));
        }
    }

    [CanBeNull]
    public MemberInfoOverloads FindByName(
        [LocalizationRequired(false), CanBeNull] string name)
    {
        // A null name matches nothing and returns null without scanning.
        if (name == null)
        {
            return null;
        }

        // The first entry whose EqualsName accepts the name is returned.
        foreach (MemberInfoOverloads item in this)
        {
            if (item.EqualsName(name))
            {
                return item;
            }
        }

        return null;
    }
}
