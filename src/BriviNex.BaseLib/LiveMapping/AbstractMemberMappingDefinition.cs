using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Base class for Member mapping definition classes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class AbstractMemberMappingDefinition
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    protected AbstractMemberMappingDefinition([NotNull] string name)
    {
        // Only null is rejected. An empty name is accepted here, unlike in the tag attributes.
        Always.RequiresNotNull(name, nameof(name));

        // Starts empty so LoadFromMemberInfo can append to it. Assigned through the property so
        // the setter's contract check runs.
        MappingTags = [];
        _name = name;
    }

    /// <summary>
    /// List of mapping tags to apply to target member.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, ItemNotNull]
    public List<string> MappingTags
    {
        get {return _mappingTags;}
        set
        {
            Always.RequiresAllNotNull(value, nameof(value));
            // The caller's list is stored by reference, so later changes made through it show up
            // here.
            _mappingTags = value;
        }
    }

    /// <summary>
    /// MetaMemberAttribute applied on the target member.
    /// </summary>
    [CanBeNull]
    public MetaMemberAttribute? MetaMemberAttribute {get; set;}

    /// <summary>
    /// Name of the target member.
    /// </summary>
    [NotNull]
    public string Name
    {
        get {return _name;}
    }

    /// <summary>
    /// TypeMappingDefinition that describes the data type of the target member.
    /// </summary>
    [CanBeNull]
    public AbstractTypeMappingDefinition? TypeMappingDefinition {get; set;}

    /// <summary>
    /// Copies all information from the <see cref="MemberInfo"/> object to this object.
    /// </summary>
    public virtual void LoadFromMemberInfo([NotNull] MemberInfo memberInfo,
        [NotNull] AbstractMappingProvider mappingProvider)
    {
        // Contract
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));
        Always.RequiresNotNull(mappingProvider, nameof(mappingProvider));

        // Attempt to figure out the data type of the member
        var dataType = memberInfo.GetDataType();
        // When no data type is found, TypeMappingDefinition keeps whatever value it already had.
        if (dataType != null)
        {
            // The data type might have a corresponding mapping type definition - save a reference to it.
            TypeMappingDefinition = mappingProvider.GetTypeMappingDefinition(dataType);
        }

        // Get the mapping tags
        var attributes = memberInfo.GetCustomAttributesNotNull<MappingTagAttribute>(true);
        // Appends inherited and declared tags. Calling this twice, or after setting MappingTags,
        // keeps the earlier entries and duplicates.
        MappingTags.AddRange(attributes.Select(attribute => attribute.Tag));

        // Get MetaMemberAttribute
        MetaMemberAttribute = memberInfo.GetCustomAttribute<MetaMemberAttribute>(true);
    }

    /// <summary>
    /// Determines whether this instance should be copied from the specified <see cref="MemberInfo"/> object.
    /// </summary>
    public virtual bool ShouldLoadFromMemberInfo([NotNull] MemberInfo memberInfo)
    {
        // Contract
        Always.RequiresNotNull(memberInfo, nameof(memberInfo));

        // A member qualifies with either attribute. Members with neither are skipped by
        // LoadFromType.
        return memberInfo.HasCustomAttribute(typeof(MappingTagAttribute))
            || memberInfo.HasCustomAttribute(typeof(MetaMemberAttribute));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private List<string> _mappingTags;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly string _name;
}
