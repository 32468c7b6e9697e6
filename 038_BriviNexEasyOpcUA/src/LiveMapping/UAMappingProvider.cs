/*
 * Turns attribute-marked members of a target object into OPC-UA mappings, working with
 * UAMappingContext and UAClientMapper. CreateMappingContext produces the context that carries
 * endpoint, node and parameter settings through a mapping pass. CollectMemberMappings then looks
 * at each member and chooses a handler based on which attribute the member carries: data, node or
 * member. GetMetaValue answers meta-member lookups from that same context. Both dispatch methods
 * cast their abstract arguments to the UA types, so the provider only works when paired with UA
 * contexts, definitions and mappers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Polling;
using BriviNex.EasyOpc.UA.Exceptions;
using BriviNex.EasyOpc.UA.Operations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Implementation of a provider of mappings for an OPC-UA client.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAMappingProvider : AbstractMappingProvider
    {
        #region Public Static Properties

        [CanBeNull]
        private static UAMappingProvider _sharedInstance;

        /// <summary>
        /// Gets a shared instance of the class.
        /// </summary>
        [NotNull]
        public static UAMappingProvider SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMappingProvider>();
                return null;
            }
        }

        #endregion

        #region Private Static Methods

        [NotNull]
        private static Type ResolveAttributeType([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] UADataAttribute dataAttribute)
        {
            // All three arguments are required; a null one fails the contract check before any
            // type is worked out.
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(dataAttribute, "dataAttribute");
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        [NotNull]
        private static Type ResolveValueType([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] UADataAttribute dataAttribute)
        {
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(dataAttribute, "dataAttribute");
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new mapping context.
        /// </summary>
        /// <param name="mappingContextTemplate">The mapping context to serve as a template.</param>
        /// <returns>
        /// An <see cref="AbstractMappingContext"/> object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override AbstractMappingContext CreateMappingContext(AbstractMappingContext mappingContextTemplate)
        {
            // A null template yields a context built by the parameterless constructor. That
            // context holds the default monitoring, read and subscription parameters, and its
            // endpoint and node descriptors are null.
            if (mappingContextTemplate == null)
            {
                return new UAMappingContext();
            }
            // The cast throws InvalidCastException for any non-UA template. The copy constructor
            // creates new parameter objects, so later changes made by ApplyTypeMappingDefinition
            // stay out of the template.
            return new UAMappingContext((UAMappingContext) mappingContextTemplate);
        }

        /// <summary>
        /// Gets the type mapping definition for a specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>A <see cref="UATypeMappingDefinition"/>.</returns>
        [CanBeNull]
        public UATypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            return null;
        }

        /// <summary>
        /// Creates a new instance of a type mapping definition.
        /// </summary>
        /// <returns>
        /// An <see cref="AbstractTypeMappingDefinition"/> object.
        /// </returns>
        public override AbstractTypeMappingDefinition NewTypeMappingDefinition()
        {
            // Returning the UA-specific definition lets
            // UAMappingContext.ApplyTypeMappingDefinition cast its argument to
            // UATypeMappingDefinition without failing.
            return new UATypeMappingDefinition();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Collects mappings of members into the <see cref="MappedObject"/>.
        /// </summary>
        /// <param name="memberMappingDefinition">The member mapping definition.</param>
        /// <param name="targetType">The type of the object.</param>
        /// <param name="targetObject">The object.</param>
        /// <param name="memberInfo">The member info.</param>
        /// <param name="mappingContext">The mapping context.</param>
        /// <param name="mapper">The mapper instance.</param>
        /// <exception cref="MappingException">Error during mapping.</exception>
        protected override void CollectMemberMappings([NotNull] AbstractMemberMappingDefinition memberMappingDefinition, 
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // The base step runs before any UA-specific handling. The three casts that follow
            // throw InvalidCastException if the definition, context or mapper comes from another
            // provider family.
            base.CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);

            var uaMemberMappingDefinition = (UAMemberMappingDefinition) memberMappingDefinition;
            var uaMappingContext = (UAMappingContext) mappingContext;
            var uaClientMapper = (UAClientMapper) mapper;

            // The data attribute is checked first, then the node attribute, then the member
            // attribute, and the first match returns. For example, a member carrying both a data
            // attribute and a node attribute goes only to MapAsData and raises no conflict. A data
            // or node attribute combined with a meta-member or member attribute throws
            // MappingException.
            if (uaMemberMappingDefinition.DataAttribute != null)
            {
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UADataAttribute_Precludes_MetaMemberAttribute);
                if (uaMemberMappingDefinition.MemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UADataAttribute_Precludes_UAMemberAttribute);
                MapAsData(uaMemberMappingDefinition, targetType, targetObject, memberInfo, uaMappingContext, uaClientMapper);
                return;
            }
            if (uaMemberMappingDefinition.NodeAttribute != null)
            {
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UANodeAttribute_Precludes_MetaMemberAttribute);
                if (uaMemberMappingDefinition.MemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UANodeAttribute_Precludes_UAMemberAttribute);
                MapAsNode(uaMemberMappingDefinition, targetType, targetObject, memberInfo, uaMappingContext, uaClientMapper);
                return;
            }
            // This branch is reached only when neither a data nor a node attribute is present. It
            // rejects a meta-member attribute and passes the original abstract definition and
            // context on, not the cast ones.
            if (uaMemberMappingDefinition.MemberAttribute != null)
            {
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UAMemberAttribute_Precludes_MetaMemberAttribute);
                MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, uaClientMapper);
                return;
            }
            // Do nothing for the others.
        }

        /// <summary>
        /// Gets a value of the meta-member.
        /// </summary>
        /// <param name="metaName">Name of the meta.</param>
        /// <param name="targetObject">The object.</param>
        /// <param name="mappingContext">The mapping context to be updated.</param>
        /// <param name="mapper">The mapper instance.</param>
        /// <returns>
        /// The meta member value.
        /// </returns>
        /// <exception cref="MappingException">Error during mapping.</exception>
        protected override object GetMetaValue([NotNull] string metaName,
            [NotNull] object targetObject, [NotNull] AbstractMappingContext mappingContext, [NotNull] AbstractMapper mapper)
        {
            // The names are compared exactly and case-sensitively. They match the MetaMember names
            // on UAMappedNode's properties, so those properties are filled straight from the
            // current context. For example, "ReadParameters" returns the context's ReadParameters,
            // which may be null when the three-argument constructor received null. Any other name
            // falls through to the base implementation.
            var uaMappingContext = (UAMappingContext)mappingContext;
            if (metaName == "EndpointDescriptor")
            {
                return uaMappingContext.EndpointDescriptor;
            }
            if (metaName == "MonitoringParameters")
            {
                return uaMappingContext.MonitoringParameters;
            }
            if (metaName == "NodeDescriptor")
            {
                return uaMappingContext.NodeDescriptor;
            }
            if (metaName == "ReadParameters")
            {
                return uaMappingContext.ReadParameters;
            }
            if (metaName == "SubscriptionParameters")
            {
                return uaMappingContext.SubscriptionParameters;
            }
            return base.GetMetaValue(metaName, targetObject, mappingContext, mapper);
        }

        #endregion

        #region Private Methods

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private Type GetNodeType([NotNull] UAMemberMappingDefinition memberMappingDefinition,
            [NotNull] UAMappingContext mappingContext)
        {
            // Both arguments are required to be non-null before the node type is worked out.
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void MapAsData([NotNull] UAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
            [NotNull] UAMappingContext mappingContext, [NotNull] UAClientMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            ContractUtils.RequiresNotNull(mapper, "mapper");
            // This precondition always holds when MapAsData is called from CollectMemberMappings,
            // because that call happens only after DataAttribute has been found non-null.
            System.Diagnostics.Contracts.Contract.Requires(memberMappingDefinition.DataAttribute != null);
        }

        private void MapAsNode([NotNull] UAMemberMappingDefinition memberMappingDefinition,
            [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo,
            [NotNull] UAMappingContext mappingContext, [NotNull] UAClientMapper mapper)
        {
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");
            ContractUtils.RequiresNotNull(targetType, "targetType");
            ContractUtils.RequiresNotNull(targetObject, "targetObject");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            ContractUtils.RequiresNotNull(mappingContext, "mappingContext");
            ContractUtils.RequiresNotNull(mapper, "mapper");
            // This precondition always holds when MapAsNode is called from CollectMemberMappings,
            // because that call is reached only after NodeAttribute has been found non-null.
            System.Diagnostics.Contracts.Contract.Requires(memberMappingDefinition.NodeAttribute != null);
        }

        #endregion
    }
}
