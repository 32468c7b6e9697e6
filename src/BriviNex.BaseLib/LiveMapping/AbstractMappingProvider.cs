namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.ComponentModel.Linking;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.LiveMapping.Extensions;
    using BriviNex.BaseLib.Reflection.Extensions;

    /// <summary>
    /// Provides mapping definitions (in the form of <see cref="AbstractTypeMappingDefinition"/> objects) for types,
    /// and reads these definitions to create mappings for objects.
    /// The classes derived from this abstract class determine how the mapping definitions are read from configuration
    /// (e.g. from <see cref="MappingTagAttribute"/> information in source, from XML file, etc.)
    /// </summary>
    /// <remarks>
    /// <para>
    /// An instance of a class derived from this class does not keep track of the types for which mappings are created;
    /// it just provides the mapping definitions.
    /// This <b>mapping provider</b> object can be passed to the constructor of <see cref="Mapper"/>,
    /// which keeps track of created mappings.
    /// </para>
    /// <para>
    /// In contrast to LiveData, there is currently no simple out-of-the-box mapping provider that would automatically
    /// peruse MappingTag attributes in the source code and produce mapping definitions for objects haveing these.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    /// <seealso cref="MappingTagAttribute"/>
    /// <seealso href="fbd4a55c-7659-4757-bc90-4faeb57dbe27.htm">Programming Guide: Mapping</seealso>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractClass(typeof(AbstractMappingProviderContract))]
    public abstract class AbstractMappingProvider
    {
        /// <summary>
        /// Creates a <see cref="AbstractMappingContext"/> object and initializes it from a given template object.
        /// </summary>
        /// <param name="mappingContextTemplate">The template, or <b>null</b> (<b>Nothing</b> in Visual Basic) if no
        /// template is used.</param>
        /// <returns>
        /// A new mapping context object.
        /// </returns>
        /// <seealso href="fbd4a55c-7659-4757-bc90-4faeb57dbe27.htm">Programming Guide: Mapping</seealso>
        [NotNull]
        public abstract AbstractMappingContext CreateMappingContext([CanBeNull] AbstractMappingContext mappingContextTemplate);

        /// <summary>
        /// Creates a new mapping definition for a type.
        /// </summary>
        /// <returns>
        /// New object of the type <see cref="AbstractTypeMappingDefinition"/>.
        /// </returns>
        [NotNull]
        public abstract AbstractTypeMappingDefinition NewTypeMappingDefinition();

        /// <summary>
        /// Type mapping definitions, keyed by type.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Type, AbstractTypeMappingDefinition> _typeMappingDefinitionDictionary =
            new Dictionary<Type, AbstractTypeMappingDefinition>();

        /// <summary>
        /// Initializes the instance of the <see cref="AbstractMappingProvider" /> class.
        /// </summary>
        protected AbstractMappingProvider()
        {
            // Defaults to public members only, both instance and static; non-public members are
            // skipped unless a derived provider widens the flags through the protected setter. As
            // a number, Public (16) | Instance (4) | Static (8) is 28.
            MemberBindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            // Default member kinds are Field (4) | Property (16) | Event (2) | Method (8), which
            // is 30. Constructor (1) is left out, so a derived provider must add it through the
            // protected setter if wanted.
            MemberTypes = MemberTypes.Field | MemberTypes.Property | MemberTypes.Event | MemberTypes.Method;
        }

        /// <summary>
        /// Gets or sets the binding flags for reflection operations.
        /// </summary>
        /// <value>
        /// The binding flags.
        /// </value>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public BindingFlags MemberBindingFlags { get; protected set; }

        /// <summary>
        /// Gets or sets the member types for the purpose of the mapping operations.
        /// </summary>
        /// <value>
        /// The member types.
        /// </value>
        /// <remarks>
        /// The default value is
        /// <see cref="MemberTypes.Field"/> |
        /// <see cref="MemberTypes.Property"/> |
        /// <see cref="MemberTypes.Event"/> |
        /// <see cref="MemberTypes.Method"/>,
        /// The member type <see cref="MemberTypes.Constructor"/> is allowed also, even though we do not recommend it.
        /// </remarks>
        public MemberTypes MemberTypes { get; protected set; }

        /// <summary>
        /// Adds the type mapping definition for the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="typeMappingDefinition">The type mapping definition.</param>
        public void AddTypeMappingDefinition([NotNull] Type type, [CanBeNull] AbstractTypeMappingDefinition typeMappingDefinition)
        {
            // The type is required, but a null definition is accepted as an argument.
            ContractUtils.RequiresNotNull(type, nameof(type));

            // A null definition records that the type has none, so it is not loaded again.
            lock (_typeMappingDefinitionDictionary)
                _typeMappingDefinitionDictionary[type] = typeMappingDefinition;
        }

        /// <summary>
        /// Gets the type mapping definition for a type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The type mapping definition for the specified type.</returns>
        [CanBeNull]
        public AbstractTypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
        {
            // The type must be non-null; the result may be null, so callers must handle a type
            // that has no definition.
            ContractUtils.RequiresNotNull(type, nameof(type));

            // Definitions are loaded once per type and kept; the lock is re-entered when loading a
            // type asks for the definitions of its members' types.
            lock (_typeMappingDefinitionDictionary)
            {
                if (_typeMappingDefinitionDictionary.TryGetValue(type, out AbstractTypeMappingDefinition typeMappingDefinition))
                    return typeMappingDefinition;

                typeMappingDefinition = MappingDefinitionStore.LoadTypeMappingDefinition(type, this);
                AddTypeMappingDefinition(type, typeMappingDefinition);
                return typeMappingDefinition;
            }
        }

        /// <summary>
        /// Performs mapping of a single member object (through its member info).
        /// </summary>
        /// <param name="memberMappingDefinition">The member mapping definition.</param>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="memberInfo">The member information.</param>
        /// <param name="mappingContext">Mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void MapMember([NotNull] AbstractMemberMappingDefinition memberMappingDefinition, 
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // All six arguments are required. The checks run in parameter order, so when several
            // are null the one reported is memberMappingDefinition. nameof keeps the reported
            // names correct after a rename.
            ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            // Each member works on its own copy of the context, so what its definition sets (e.g. a
            // node under the parent's one) does not reach its siblings.
            AbstractMappingContext memberMappingContext = CreateMappingContext(mappingContext);
            memberMappingContext.ApplyMemberMappingDefinition(memberMappingDefinition);
            CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, memberMappingContext, mapper);
        }

        /// <summary>
        /// Performs mapping of an object (targeted by its type, a target object, and options in a mapping context).
        /// </summary>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="mappingContext">Mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void MapType([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // This overload takes no definition; all four arguments must be non-null.
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            AbstractTypeMappingDefinition typeMappingDefinition = GetTypeMappingDefinition(targetType);
            if (typeMappingDefinition == null)
                throw new MappingException(Resource1.AbstractMappingProvider_CannotObtainTypeMappingDefinition);

            MapType(typeMappingDefinition, targetType, targetObject, mappingContext, mapper);
        }

        /// <summary>
        /// Performs mapping of an object (targeted by its type mapping definition, type, and a target object),
        /// using also a mapping context.
        /// </summary>
        /// <param name="typeMappingDefinition">The type mapping definition.</param>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="mappingContext">The mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void MapType([NotNull] AbstractTypeMappingDefinition typeMappingDefinition, [NotNull] Type targetType,
            [NotNull] object targetObject, [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // Same rules as the four-argument overload, plus a required typeMappingDefinition,
            // which is checked first.
            ContractUtils.RequiresNotNull(typeMappingDefinition, nameof(typeMappingDefinition));
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            // Type-level settings come first; the members refine them.
            mappingContext.ApplyTypeMappingDefinition(typeMappingDefinition);
            CollectTypeMappings(typeMappingDefinition, targetType, targetObject, mappingContext, mapper);
        }

        /// <summary>
        /// Collects mappings for a single member object (identified through its member info) in the target object.
        /// </summary>
        /// <param name="memberMappingDefinition">The mapping definition.</param>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="memberInfo">The member information.</param>
        /// <param name="mappingContext">The mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        protected virtual void CollectMemberMappings([NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo, [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Overrides inherit the rule that every argument is non-null. The argument set mirrors
            // MapMember.
            ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            // A meta-member receives a value the mapping knows (e.g. its mappings or its parent).
            MetaMemberAttribute metaMemberAttribute = memberMappingDefinition.MetaMemberAttribute;
            if (metaMemberAttribute != null)
                memberInfo.SetValue(targetObject, GetMetaValue(metaMemberAttribute.Name, targetObject, mappingContext, mapper));
        }

        /// <summary>
        /// Collects mappings for all the member objects of an object (targeted by its type, a target object,
        /// and options in a mapping context).
        /// </summary>
        /// <param name="typeMappingDefinition">The type mapping definition.</param>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="mappingContext">The mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void CollectTypeMappings([NotNull] AbstractTypeMappingDefinition typeMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Overrides inherit these non-null rules. The argument set mirrors the MapType
            // overload that takes a definition.
            ContractUtils.RequiresNotNull(typeMappingDefinition, nameof(typeMappingDefinition));
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            foreach (AbstractMemberMappingDefinition memberMappingDefinition in typeMappingDefinition.MemberMappingDefinitionList)
            {
                // The definition holds the member by name; it is looked up again on the type being mapped.
                MemberInfo[] memberInfos = targetType.GetMember(memberMappingDefinition.Name, MemberTypes, MemberBindingFlags);
                if (memberInfos.Length == 0)
                    throw new MappingException(string.Format(CultureInfo.CurrentCulture,
                        Resource1.AbstractMappingProvider_MemberNotFound, memberMappingDefinition.Name, targetType));
                if (memberInfos.Length > 1)
                    throw new MappingException(string.Format(CultureInfo.CurrentCulture,
                        Resource1.AbstractMappingProvider_CollectTypeMappings_MemberAmbiguous, memberMappingDefinition.Name));

                MapMember(memberMappingDefinition, targetType, targetObject, memberInfos[0], mappingContext, mapper);
            }
        }

        /// <summary>
        /// Gets the value of a meta-member from the target object.
        /// </summary>
        /// <param name="metaName">Name of the meta-member.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="mappingContext">The mapping context.</param>
        /// <param name="mapper">Mapper to use for obtaining the value (if necessary).</param>
        /// <returns>The value of the meta-member.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [CanBeNull]
        protected virtual object GetMetaValue([NotNull] string metaName, [NotNull] object targetObject,
            [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // An empty name is rejected as well as null. With the Code Contracts rewriter a
            // failing check throws ArgumentException. Names in use include "Mappings" and
            // "Parent", as declared on MappedObject.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(metaName), "The meta-member name must not be null or an empty string.");
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            switch (metaName)
            {
                case "Mappings":
                    // Evaluated when enumerated, so it also holds the mappings of the members
                    // mapped after the meta-member.
                    return mapper.Mappings.Where(mapping =>
                        (mapping.LinkingTarget as ObjectMemberLinkingTarget)?.TargetObject == targetObject);
                case "Parent":
                    // The parent mapping links the member through which this object was reached;
                    // its target object is the parent. A root object has none.
                    return (mappingContext.ParentMapping?.LinkingTarget as ObjectMemberLinkingTarget)?.TargetObject;
            }

            throw new MappingException(string.Format(CultureInfo.CurrentCulture,
                Resource1.AbstractMappingProvider_GetMetaValue_UnrecognizedMetaName, metaName, targetObject.GetType()));
        }

        /// <summary>
        /// Performs mapping of a member that is a substructure (e.g. a structure or a class),
        /// including mapping of all its inner members.
        /// </summary>
        /// <param name="memberMappingDefinition">The member mapping definition.</param>
        /// <param name="targetType">Type of the target object (its class).</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="memberInfo">The member information.</param>
        /// <param name="mappingContext">Mapping context.</param>
        /// <param name="mapper">Mapper.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void MapThroughMember([NotNull] AbstractMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo, [NotNull] AbstractMappingContext mappingContext,
            [NotNull] AbstractMapper mapper)
        {
            // Takes the same six required arguments as MapMember. It is protected, so only derived
            // providers can reach it.
            ContractUtils.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
            ContractUtils.RequiresNotNull(mappingContext, nameof(mappingContext));
            ContractUtils.RequiresNotNull(mapper, nameof(mapper));

            Type memberDataType = memberInfo.GetDataType();
            if (memberDataType == null)
                throw new MappingException(Resource1.AbstractMappingProvider_CannotDetermineMemberDataType);

            // The member's object is mapped in place; an empty member gets a new object first.
            object memberObject = memberInfo.GetValue(targetObject);
            if (memberObject == null)
            {
                memberObject = Activator.CreateInstance(memberDataType);
                memberInfo.SetValue(targetObject, memberObject);
            }

            // The inner mappings hang under a link to this member, so they can be traced back to
            // the outer object.
            var mappingLink = new MappingLink(mappingContext.ParentMapping, targetType, targetObject, memberInfo);
            AbstractMappingContext innerMappingContext = CreateMappingContext(mappingContext);
            innerMappingContext.ParentMapping = mappingLink;
            MapType(memberObject.GetType(), memberObject, innerMappingContext, mapper);
        }

        /// <summary>
        /// When runtime checking is on, Code Contracts checks this invariant at the exit of public
        /// methods. It cannot fail through normal code, because the field is readonly and
        /// initialized at its declaration.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_typeMappingDefinitionDictionary != null);
        }
    }
}
