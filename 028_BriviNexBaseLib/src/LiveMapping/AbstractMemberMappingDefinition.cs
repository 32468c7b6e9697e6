using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable EmptyConstructor
// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping
{

#region Member Mapping Definitions

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// An abstract class for definition of member mapping for a specific mapping provider.
/// </summary>
/// <devdoc>
/// <para>
/// Descendant classes should indicate (by overriding <c>ShouldLoadFromMemberInfo</c> method) which elements
/// they handle from the type info, by reading such information from the members (e.g. attributes) and put them
/// into the definition object.
/// </para>
/// </devdoc>
[ComVisible(false)]
[CLSCompliant(true)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public abstract class AbstractMemberMappingDefinition
{
    /// <summary>
    /// Initializes a new instance of the <c>AbstractMemberMappingDefinition</c> class with specified name.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected AbstractMemberMappingDefinition([NotNull] string name)
    {
        // The name is fixed at construction because _name is readonly and has no setter.
        ContractUtils.RequiresNotNull(name, "name");
        _name = name;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    public List<string> MappingTags
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<List<string>>();
            // Tags are not cached; each read rebuilds a new list from the attributes on
            // MetaMemberAttribute. Adding to the returned list therefore does not change the
            // stored tags; assign the whole list instead.
            List<MappingTagAttribute> mappingTagAttributes = ReflectionUtils.GetAttributesFromMember<MappingTagAttribute>(MetaMemberAttribute);
            // Order follows the order the attributes are returned in, and duplicate tags are kept.
            return mappingTagAttributes.ConvertAll(attribute => attribute.Tag);
        }
        set
        {
            // An empty list is allowed and leaves the member with no tags.
            ContractUtils.RequiresNotNull(value, "value");
            // Old tag attributes are removed first so the result holds exactly the given tags, not
            // a merge with the previous ones.
            MetaMemberAttribute.Attributes.RemoveAll(MappingTagAttribute.CompareType);
            foreach (string tag in value)
            {
                // One attribute is added per entry, so a duplicate tag in value produces two
                // attributes.
                MappingTagAttribute mappingTagAttribute = new MappingTagAttribute(tag);
                MetaMemberAttribute.Attributes.Add(mappingTagAttribute);
            }
        }
    }

    /// <summary>
    /// Both tag accessors go through this property, so it must be set before MappingTags is read or
    /// written.
    /// </summary>
    [CanBeNull]
    public MetaMemberAttribute MetaMemberAttribute { get; set; }

    /// <devdoc>
    /// The Name is the identification of the definition object, also used when generating
    /// its text representation.
    /// </devdoc>
    [NotNull]
    public string Name
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _name;
        }
    }

    /// <summary>
    /// This links the member definition back to its owning type definition; nothing in this class
    /// sets it.
    /// </summary>
    [CanBeNull]
    public AbstractTypeMappingDefinition TypeMappingDefinition { get; set; }

    /// <summary>
    /// Populates current member's mapping definition from given <c>MemberInfo</c>.
    /// </summary>
    /// <param name="memberInfo">Member info for the member to be mapped.</param>
    /// <param name="mappingProvider">Mapping provider that is calling this method.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual void LoadFromMemberInfo([NotNull] MemberInfo memberInfo,
        [NotNull] AbstractMappingProvider mappingProvider)
    {
        // The base version only checks its arguments; overrides do the actual loading.
        ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
        ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
        // Virtual, no-op.
    }

    /// <summary>
    /// Returns false by default, so a descendant that does not override this loads nothing from
    /// members.
    /// </summary>
    public virtual bool ShouldLoadFromMemberInfo([NotNull] MemberInfo memberInfo)
    {
        ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
        return false;
    }

    [ContractInvariantMethod]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // _mappingTags is only initialized at declaration, while tags are kept on
        // MetaMemberAttribute.
        System.Diagnostics.Contracts.Contract.Invariant(_mappingTags != null);
        System.Diagnostics.Contracts.Contract.Invariant(_name != null);
    }

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> _mappingTags = new List<string>();

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string _name;
}

/////////////////////////////////////////////////////////////////////////////

#endregion // Member Mapping Definitions

#region Type Mapping Definitions

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// An abstract class for definition of type mapping for a specific mapping provider.
/// </summary>
/// <devdoc>
/// <para>
/// Descendants of this class should override <c>ShouldLoadFromType</c> and possibly <c>LoadFromType</c> if they
/// are supposed to load their properties from the type info.
/// </para>
/// <para>
/// If the mapping definition is to have child member mapping definitions, the creation
/// of these is performed by overriding <c>NewMemberMappingDefinition</c>.
/// </para>
/// <para>
/// For a mapping provider, generally there is one type mapping definitions per class
/// and member mapping definition per field or property.
/// </para>
/// </devdoc>
[ComVisible(false)]
[CLSCompliant(true)]
[ContractClass(typeof(AbstractTypeMappingDefinitionContract))]
public abstract class AbstractTypeMappingDefinition
{
    /// <summary>
    /// Overrides must return a non-null definition for the given non-null name, as the contract
    /// class states.
    /// </summary>
    [NotNull]
    protected abstract AbstractMemberMappingDefinition NewMemberMappingDefinition([NotNull] string name);

    protected AbstractTypeMappingDefinition()
    {
    }

    /// <summary>
    /// Populates current type's mapping definition from given <c>Type</c> info.
    /// </summary>
    /// <param name="type">The means of the type to be mapped.</param>
    /// <param name="mappingProvider">Mapping provider that is calling this method.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public virtual void LoadFromType([NotNull] Type type,
        [NotNull] AbstractMappingProvider mappingProvider)
    {
        // The base implementation only validates; a descendant that loads properties from the type
        // must override this.
        ContractUtils.RequiresNotNull(type, "type");
        ContractUtils.RequiresNotNull(mappingProvider, "mappingProvider");
    }

    /// <summary>Determines whether <c>LoadFromType</c> should be called for a given <c>Type</c>.</summary>
    /// <param name="type">Type to be tested.</param>
    /// <returns><c>true</c> when the call should be made, <c>false</c> otherwise.</returns>
    public virtual bool ShouldLoadFromType([NotNull] Type type)
    {
        // Returns false by default, so LoadFromType is skipped unless a descendant opts in.
        ContractUtils.RequiresNotNull(type, "type");
        return false;
    }

    [NotNull]
    private readonly List<AbstractMemberMappingDefinition> _memberMappingDefinitionList =
        new List<AbstractMemberMappingDefinition>();
}

/////////////////////////////////////////////////////////////////////////////

[ContractClassFor(typeof(AbstractTypeMappingDefinition))]
internal abstract class AbstractTypeMappingDefinitionContract : AbstractTypeMappingDefinition
{
    [NotNull]
    protected override AbstractMemberMappingDefinition NewMemberMappingDefinition([NotNull] string name)
    {
        // This class exists only to carry contracts for the abstract method; its body never runs
        // as real code.
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<AbstractMemberMappingDefinition>();
        // The returned default value is never used; only the preceding Requires and Ensures
        // matter.
        return default(AbstractMemberMappingDefinition);
    }
}

/////////////////////////////////////////////////////////////////////////////

#endregion // Type Mapping Definitions

} // namespace BriviNex.BaseLib.LiveMapping
