using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Defines the provider for mapping of classes to and from OPC DA servers using Live mapping.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAMappingProvider : CommonMappingProvider
    {
        [CanBeNull]
        private static DAMappingProvider _sharedInstance;

        /// <summary>
        /// Gets the shared instance.
        /// </summary>
        [NotNull]
        public static DAMappingProvider SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAMappingProvider>();
                // The single shared instance is created lazily and stored in the static field.
                return _sharedInstance ?? (_sharedInstance = new DAMappingProvider());
            }
        }

        #region Public Members

        /// <summary>
        /// Creates a mapping context.
        /// </summary>
        /// <param name="mappingContextTemplate">
        /// A mapping context instance to use as a template.
        /// Can be null, in which case a new instance is to be created.
        /// </param>
        /// <returns>
        /// A new instance of a class derived from <see cref="AbstractMappingContext" />; 
        /// or null to use the generic instance.
        /// </returns>
        public override AbstractMappingContext CreateMappingContext(AbstractMappingContext mappingContextTemplate)
        {
            // Any template that is not a DAMappingContext causes an InvalidCastException. The new
            // context copies the template's sub-objects instead of sharing them.
            return 
                mappingContextTemplate == null
                    ? new DAMappingContext()
                    : new DAMappingContext((DAMappingContext)mappingContextTemplate);
        }

        /// <summary>
        /// Gets the live mapping definition for the specified type.
        /// </summary>
        /// <param name="type">
        /// Type of the mapping-enabled class.
        /// </param>
        /// <returns>
        /// An instance that contains the definition,
        /// or <b>null</b> if the class does not have OPC DA mapping-related attributes.
        /// </returns>
        [CanBeNull]
        public DATypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");

            AbstractTypeMappingDefinition result = base.GetTypeMappingDefinition(type);
            // The cast assumes the internal lookup always produces a DATypeMappingDefinition,
            // which NewTypeMappingDefinition guarantees for definitions this provider creates. A
            // null result passes through the cast unchanged.
            return (DATypeMappingDefinition)result;
        }

        /// <summary>
        /// Creates a new instance of virtual mapping definition object for the &quot;common&quot; Live mapping.
        /// This member should not be usually called in user code.
        /// </summary>
        public override AbstractTypeMappingDefinition NewTypeMappingDefinition()
        {
            return new DATypeMappingDefinition();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Collects the mapping declarations for a class type member.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// Mapping definition of the member.
        /// </param>
        /// <param name="targetType">
        /// Class type currently being mapped (might be a descendent of the type in
        /// which the member is declared.
        /// </param>
        /// <param name="targetObject">
        /// Instance of the class being mapped.
        /// </param>
        /// <param name="memberInfo">
        /// Member that is currently being mapped.
        /// </param>
        /// <param name="mappingContext">
        /// A set of global parameters for the mapping.
        /// </param>
        /// <param name="mapper">
        /// The mapper currently in use.
        /// </param>
        protected override void CollectMemberMappings(AbstractMemberMappingDefinition memberMappingDefinition,
            Type targetType, object targetObject, System.Reflection.MemberInfo memberInfo,
            AbstractMappingContext mappingContext, AbstractMapper mapper)
        {
            // Pass down to the base (should handle type attributes on properties and similar things)
            base.CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);

            // Get "cast" values
            var definition = (DAMemberMappingDefinition)memberMappingDefinition;
            // These casts assume the context and the mapper came from this provider. Any other
            // type throws InvalidCastException.
            var castMappingContext = (DAMappingContext)mappingContext;
            var castMapper = (DAMapper)mapper;

            // Attempt to map the member.
            if (definition.FolderAttribute != null)
            {
                // The attributes are checked in priority order: folder, item, property, node,
                // member. The first one present decides the kind of mapping, and the conflict
                // checks apply only to the attributes ranked below it. A node attribute is
                // therefore allowed together with a property or item attribute.
                if (definition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute);
                if (definition.PropertyAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute);
                if (definition.MemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute);
                if (definition.ItemAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute);
                MapAsFolder(definition, targetType, targetObject, memberInfo, castMappingContext, castMapper);
            }
            else if (definition.ItemAttribute != null)
            {
                if (definition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute);
                if (definition.PropertyAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute);
                if (definition.MemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute);
                
                MapAsItem(definition, targetType, targetObject, memberInfo, castMappingContext, castMapper);
            }
            else if (definition.PropertyAttribute != null)
            {
                if (definition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute);
                if (definition.MemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute);
                MapAsProperty(definition, targetType, targetObject, memberInfo, castMappingContext, castMapper);
            }
            else if (definition.NodeAttribute != null)
            {
                if (definition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute);
                if (definition.MemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute);
                MapAsNode(definition, targetType, targetObject, memberInfo, castMappingContext, castMapper);
            }
            else if (definition.MemberAttribute != null)
            {
                if (definition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute);
                // Unlike the other branches, this passes the uncast context, since the member
                // mapping does not need the DA-specific type.
                MapThroughMember(definition, targetType, targetObject, memberInfo, mappingContext, castMapper);
            }

        }

        /// <summary>
        /// Gets a value specified by the specified meta name.
        /// </summary>
        protected override object GetMetaValue(string metaName, object targetObject, AbstractMappingContext mappingContext, AbstractMapper mapper)
        {
            // Meta names are matched exactly and are case-sensitive. Unknown names fall through to
            // the base provider.
            var castMappingContext = (DAMappingContext)mappingContext;

            if (metaName == "GroupParameters")
                return castMappingContext.GroupParameters;

            if (metaName == "NodeDescriptor")
                return castMappingContext.NodeDescriptor;

            if (metaName == "ReadParameters")
                return castMappingContext.ReadParameters;

            return base.GetMetaValue(metaName, targetObject, mappingContext, mapper);
        }

        #endregion

        #region Mapping-type Specific Methods

        /// <summary>
        /// Maps a member as a folder.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// Member mapping definition.
        /// </param>
        /// <param name="targetType">
        /// Type of the target.
        /// </param>
        /// <param name="targetObject">
        /// Live instance of a class.
        /// </param>
        /// <param name="memberInfo">
        /// Information about a member.
        /// </param>
        /// <param name="mappingContext">
        /// The mapping context.
        /// </param>
        /// <param name="mapper">
        /// The mapper.
        /// </param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void MapAsFolder([NotNull] DAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] System.Reflection.MemberInfo memberInfo,
            [NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            Contract.Requires(mappingContext.ServerDescriptor != null);
            ContractUtils.RequiresNotNull(mapper, "mapper");
            Contract.Requires(memberMappingDefinition.FolderAttribute != null);

            // A mapper that makes no folder sources (such as the client mapper) maps no folders.
            DAFolderSource folderSource = mapper.CreateFolderSource(mappingContext, memberMappingDefinition);
            if (folderSource == null)
                return;
            DAFolderMapping folderMapping = mapper.CreateFolderMapping(mappingContext.ParentMapping, memberMappingDefinition.FolderAttribute);
            mapper.DefineMapping(folderSource, folderMapping, new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo),
                memberMappingDefinition.MappingTags);
        }

        /// <summary>
        /// Maps a member as an item.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// Member mapping definition.
        /// </param>
        /// <param name="targetType">
        /// Type of the target.
        /// </param>
        /// <param name="targetObject">
        /// Live instance of a class.
        /// </param>
        /// <param name="memberInfo">
        /// Information about a member.
        /// </param>
        /// <param name="mappingContext">
        /// The mapping context.
        /// </param>
        /// <param name="mapper">
        /// The mapper.
        /// </param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void MapAsItem([NotNull] DAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] System.Reflection.MemberInfo memberInfo,
            [NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            Contract.Requires(mappingContext.ServerDescriptor != null);
            ContractUtils.RequiresNotNull(mapper, "mapper");
            Contract.Requires(memberMappingDefinition.ItemAttribute != null);

            // The item is the node of the mapping context (given by the node attributes on the way to this member).
            if (mappingContext.NodeDescriptor == null)
                throw new MappingException(Resource1.DAMapper_DeferredMapNode_NotConfigured);
            DAItemSource itemSource = mapper.CreateItemSource(mappingContext, memberMappingDefinition);
            if (itemSource == null)
                return;
            DAItemMapping itemMapping = mapper.CreateItemMapping(mappingContext.ParentMapping, memberMappingDefinition.ItemAttribute);
            mapper.DefineMapping(itemSource, itemMapping, new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo),
                memberMappingDefinition.MappingTags);
        }

        private void MapAsNode([NotNull] DAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] System.Reflection.MemberInfo memberInfo,
            [NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            ContractUtils.RequiresNotNull(mapper, "mapper");
            Contract.Requires(memberMappingDefinition.NodeAttribute != null);

            // A deferred node is resolved lazily, when the delegate the member receives is invoked.
            // The delegate captures this context, so any changes made to the context before
            // invocation are seen. Unlike the other Map methods, a server descriptor is not
            // required here. A node that is not deferred is mapped through the member's own type.
            if (memberMappingDefinition.NodeAttribute.Deferred)
            {
                Func<object> result = () => mapper.DeferredMapNode(mappingContext);
                memberInfo.SetValue(targetObject, result);
            }
            else
                MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
        }

        /// <summary>
        /// Maps a member as a property.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// Member mapping definition.
        /// </param>
        /// <param name="targetType">
        /// Type of the target.
        /// </param>
        /// <param name="targetObject">
        /// Live instance of a class.
        /// </param>
        /// <param name="memberInfo">
        /// Information about a member.
        /// </param>
        /// <param name="mappingContext">
        /// The mapping context.
        /// </param>
        /// <param name="mapper">
        /// The mapper.
        /// </param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void MapAsProperty([NotNull] DAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] System.Reflection.MemberInfo memberInfo,
            [NotNull] DAMappingContext mappingContext, [NotNull] DAMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            Contract.Requires(mappingContext.ServerDescriptor != null);
            ContractUtils.RequiresNotNull(mapper, "mapper");
            Contract.Requires(memberMappingDefinition.PropertyAttribute != null);

            // The property is one of the node of the mapping context.
            if (mappingContext.NodeDescriptor == null)
                throw new MappingException(Resource1.DAMapper_DeferredMapNode_NotConfigured);
            DAPropertySource propertySource = mapper.CreatePropertySource(mappingContext, memberMappingDefinition);
            if (propertySource == null)
                return;
            DAPropertyMapping propertyMapping = mapper.CreatePropertyMapping(mappingContext.ParentMapping, memberMappingDefinition.PropertyAttribute);
            mapper.DefineMapping(propertySource, propertyMapping, new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo),
                memberMappingDefinition.MappingTags);
        }

        #endregion
    }
}
