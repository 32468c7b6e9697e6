using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Base class for Type mapping definition classes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class AbstractTypeMappingDefinition
{
    /// <summary>
    /// Method for instantiating a Member mapping definition object.
    /// </summary>
    [NotNull]
    protected abstract AbstractMemberMappingDefinition NewMemberMappingDefinition([NotNull] string name);

    /// <summary>
    /// List of member mapping definitions to be created for the target type.
    /// </summary>
    [NotNull, ItemNotNull]
    public IEnumerable<AbstractMemberMappingDefinition> MemberMappingDefinitionList
    {
        // Exposed as IEnumerable so entries are added only through LoadFromType.
        get {return _memberMappingDefinitionList;}
    }

    /// <summary>
    /// Copies all information from the target <see cref="Type"/> object to this object.
    /// </summary>
    public virtual void LoadFromType([NotNull] Type type, [NotNull] AbstractMappingProvider mappingProvider)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(mappingProvider, nameof(mappingProvider));

        // MemberBindingFlags choose which members reflection returns, and MemberTypes then narrows
        // them by kind.
        foreach (var memberInfo in type.GetMembers(mappingProvider.MemberBindingFlags))
        {
            // MemberTypes is a flags value. A zero AND means this member's kind is not in the
            // requested set.
            if ((memberInfo.MemberType & mappingProvider.MemberTypes) == 0) continue;

            // Instantiate a member mapping definition object
            var memberMappingDefinition = NewMemberMappingDefinition(memberInfo.Name);

            // Apply the filter
            if (!memberMappingDefinition.ShouldLoadFromMemberInfo(memberInfo)) continue;

            // Save the information
            memberMappingDefinition.LoadFromMemberInfo(memberInfo, mappingProvider);
            // A definition object is created for every candidate, but only those passing the
            // filter are kept. Loading a type twice adds duplicate entries.
            _memberMappingDefinitionList.Add(memberMappingDefinition);
        }
    }

    /// <summary>
    /// Determines whether this instance should be copied from the target <see cref="Type"/> object.
    /// </summary>
    public virtual bool ShouldLoadFromType([NotNull] Type type)
    {
        Always.RequiresNotNull(type, nameof(type));
        // The base type opts out of every type. Subclasses override this to accept types.
        return false;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly List<AbstractMemberMappingDefinition> _memberMappingDefinitionList = [];
}
