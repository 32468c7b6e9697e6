using System;
using System.ComponentModel;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Diagnostics;


// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.LiveMapping
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// A mapping provider for OPC Unified Architecture (OPC-UA) specifications.
    /// </summary>
    /// <threadsafety instance="true"/>
    [DisplayName(@"OPC-UA Mapping Provider")]
    [Description("A mapping provider for OPC Unified Architecture (OPC-UA) specifications.")]
    [System.Runtime.InteropServices.ComVisible(false)]
#pragma warning disable 618
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning restore 618
    public sealed class UAMappingProvider : AbstractMappingProvider
    {
        #region Singleton

        /// <summary>
        /// Gets the shared instance of the object in its default initial
        /// configuration.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static UAMappingProvider _sharedInstance;

        /// <summary>
        /// Gets the shared instance of the object in its default initial
        /// configuration.
        /// </summary>
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static UAMappingProvider SharedInstance => _sharedInstance ?? (_sharedInstance = new UAMappingProvider());

        #endregion

        /// <summary>
        /// Picks the CLR type the mapped member exchanges. Only the Value attribute has a type that
        /// depends on the node's data, so it goes through ResolveValueType; every other attribute
        /// id has a fixed type given by GetAttributeType.
        /// </summary>
        [NotNull]
        private static Type ResolveAttributeType([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] UADataAttribute dataAttribute)
        {
            var attributeId = dataAttribute.AttributeId;
            if (attributeId == UAAttributeId.Value)
                return ResolveValueType(targetType, targetObject, dataAttribute);
            else
                return attributeId.GetAttributeType();
        }

        /// <summary>
        /// Exactly one of ValueType and ValueTypeProvidedBy must be set on the data attribute;
        /// setting both or neither throws a MappingException.
        /// </summary>
        [NotNull]
        private static Type ResolveValueType([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] UADataAttribute dataAttribute)
        {
            // Value type = the current data type
            var dataType = dataAttribute.ValueType;
            // ValueTypeProvidedBy names a member of the target type whose current value, read from
            // this target object, must be a Type. This lets each object supply its own value type
            // at mapping time.
            var valueTypeProvidedBy = dataAttribute.ValueTypeProvidedBy;
            if (dataType == null && valueTypeProvidedBy == null)
                throw new MappingException(Resource1.UAMappingProvider_MapAsData_NeitherAttributeTypeNorValueTypeProvidedBy).
                    SetErrorId(@"BriviNex.{557BF890}");
            if (dataType != null && valueTypeProvidedBy != null)
                throw new MappingException(Resource1.UAMappingProvider_MapAsData_BothAttributeTypeAndValueTypeProvidedBy).
                    SetErrorId(@"BriviNex.{AC8EA8DF}");

            // When ValueType is given it is used as is, and the target object is never inspected.
            var effectiveValueType = dataType;
            if (dataType == null)
            {
                // Determine the data type by looking at the member denoted by ValueTypeProvidedBy
                var memberInfo = targetType.GetSingleMember(valueTypeProvidedBy);
                // A name that matches no single member of the target type is rejected here, before
                // any reflection read is tried.
                if (memberInfo == null)
                    throw new MappingException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.UAMappingProvider_ValueTypeProvidedBy_MemberNotFound, valueTypeProvidedBy)).
                        SetErrorId(@"BriviNex.{9B077F3D}");
                // The member is read now, during mapping. Changing it later does not change the
                // type of a mapping that is already defined.
                var getValueValue = memberInfo.GetValue(targetObject);
                if (getValueValue == null)
                    throw new MappingException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.UAMappingProvider_ValueTypeProvidedBy_NullReturned)).
                        SetErrorId(@"BriviNex.{52964897}");
                // Anything that is not a Type, such as a type name held in a string, is rejected.
                // The error reports the actual runtime type that was found.
                effectiveValueType = getValueValue as Type;
                if (effectiveValueType == null)
                    throw new MappingException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.UAMappingProvider_ValueTypeProvidedBy_NotAType,
                        valueTypeProvidedBy, getValueValue.GetType())).
                        SetErrorId(@"BriviNex.{46701D4F}");
            }

            return effectiveValueType;
        }

        /// <summary>
        /// Creates an instance of an implementer of
        /// <see cref="AbstractMappingContext"/>.
        /// </summary>
        /// <param name="mappingContextTemplate">
        /// If not <c>null</c>, the created object will be initialized to a copy of
        /// <paramref name="mappingContextTemplate"/>.
        /// </param>
        /// <returns>
        /// An implementer of <see cref="AbstractMappingContext"/> if "<paramref name="mappingContextTemplate"/> == <c>null</c>",
        /// or a clone thereof (with the same type) otherwise.
        /// </returns>
        public override AbstractMappingContext CreateMappingContext(AbstractMappingContext mappingContextTemplate)
        {
            // A template must be a UAMappingContext, because the cast throws for any other context
            // type. The copy constructor then keeps the endpoint, node and parameters that were
            // inherited from outer levels.
            if (mappingContextTemplate == null)
                return new UAMappingContext();
            else
                return new UAMappingContext((UAMappingContext)mappingContextTemplate);
        }

        /// <summary>
        /// Gets the mapping definition for a specified type.
        /// </summary>
        /// <param name="type">
        /// The type info for the type.
        /// </param>
        [CanBeNull]
        public UATypeMappingDefinition GetTypeMappingDefinition([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // The base lookup returns definitions created by NewTypeMappingDefinition, so the cast
            // holds. A null result passes through unchanged.
            return (UATypeMappingDefinition)base.GetTypeMappingDefinition(type);
        }

        /// <summary>
        /// Creates a new instance of mapping definition for this provider.
        /// </summary>
        /// <returns>
        /// Mapping definition for this provider.
        /// </returns>
        public override AbstractTypeMappingDefinition NewTypeMappingDefinition()
        {
            return new UATypeMappingDefinition();
        }

        /// <summary>
        /// Collects the specifics of mapping of an individual member.
        /// </summary>
        /// <param name="memberMappingDefinition">
        /// The definition of member mapping.
        /// </param>
        /// <param name="targetType">
        /// The type of the target object, i.e. the type to which linking source should be applied.
        /// </param>
        /// <param name="targetObject">
        /// Target object - the value passed to <see cref="AbstractLinkingTarget.Apply"/>.
        /// </param>
        /// <param name="memberInfo">
        /// Reference to the member. This parameter cannot be <c>null</c>.
        /// </param>
        /// <param name="mappingContext">
        /// The mapping context.
        /// </param>
        /// <param name="mapper">
        /// The mapper.
        /// </param>
        protected override void CollectMemberMappings(AbstractMemberMappingDefinition memberMappingDefinition,
            Type targetType, object targetObject, MemberInfo memberInfo, AbstractMappingContext mappingContext,
            AbstractMapper mapper)
        {
            // The base call runs first. The UA checks below depend on the definition it fills in,
            // such as the attributes that were found on the member.
            base.CollectMemberMappings(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext,
                mapper);

            // These casts assume the definition, context and mapper were all created for this
            // provider. Passing objects from a different provider throws InvalidCastException.
            var uaMemberMappingDefinition = (UAMemberMappingDefinition) memberMappingDefinition;
            var uaMappingContext = (UAMappingContext) mappingContext;
            var uaMapper = (UAClientMapper) mapper;

            // Check what attributes are present
            if (uaMemberMappingDefinition.DataAttribute != null)
            {
                // A data mapping is a leaf. Combining it with a meta-member or with further member
                // descriptions is rejected rather than silently ignored.
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UADataAttribute_Precludes_MetaMemberAttribute).
                        SetErrorId(@"BriviNex.{D76EDCDD}");
                if (uaMemberMappingDefinition.MemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UADataAttribute_Precludes_UAMemberAttribute).
                        SetErrorId(@"BriviNex.{612D866B}");
                MapAsData(uaMemberMappingDefinition, targetType, targetObject, memberInfo, uaMappingContext, uaMapper);
                return;
            }
            // The order of checks is data, then node, then member. A member carrying both a data
            // attribute and a node attribute is therefore mapped as data, and its node attribute
            // is not checked.
            if (uaMemberMappingDefinition.NodeAttribute != null)
            {
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UANodeAttribute_Precludes_MetaMemberAttribute).
                        SetErrorId(@"BriviNex.{B02B5677}");
                if (uaMemberMappingDefinition.MemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UANodeAttribute_Precludes_UAMemberAttribute).
                        SetErrorId(@"BriviNex.{28EFD174}");
                MapAsNode(uaMemberMappingDefinition, targetType, targetObject, memberInfo, uaMappingContext, uaMapper);
                return;
            }
            // A member with none of the three UA attributes gets nothing from this method beyond
            // what the base call did.
            if (uaMemberMappingDefinition.MemberAttribute != null)
            {
                if (uaMemberMappingDefinition.MetaMemberAttribute != null)
                    throw new MappingException(Resource1.UAMappingProvider_UAMemberAttribute_Precludes_MetaMemberAttribute).
                        SetErrorId(@"BriviNex.{28202368}");
                base.MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
                return;
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="MetaMemberAttribute"/>.
        /// </summary>
        /// <param name="metaName">The requested meta-term.</param>
        /// <param name="targetObject">Target object, if any, or <c>null</c>.</param>
        /// <param name="mappingContext">A mapping context.</param>
        /// <param name="mapper">A mapper, if any, or <c>null</c>.</param>
        protected override object GetMetaValue(string metaName, object targetObject,
            AbstractMappingContext mappingContext, AbstractMapper mapper)
        {
            var uaMappingContext = (UAMappingContext) mappingContext;
            // Meta names are compared exactly and are case-sensitive. Unknown names go to the base
            // class, so adding a term here overrides any base term with the same name.
            if (metaName == @"EndpointDescriptor")
                return uaMappingContext.EndpointDescriptor;
            if (metaName == @"MonitoringParameters")
                return uaMappingContext.MonitoringParameters;
            if (metaName == @"NodeDescriptor")
                return uaMappingContext.NodeDescriptor;
            if (metaName == @"ReadParameters")
                return uaMappingContext.ReadParameters;
            if (metaName == @"SubscriptionParameters")
                return uaMappingContext.SubscriptionParameters;

            return base.GetMetaValue(metaName, targetObject, mappingContext, mapper);
        }

        /// <summary>
        /// Always returns object for now, so deferred node mappings do not depend on the member or
        /// the context.
        /// </summary>
        [NotNull]
        private Type GetNodeType([NotNull] UAMemberMappingDefinition memberMappingDefinition,
            [NotNull] UAMappingContext mappingContext)
        {
            // No dependence on the context for now
            return typeof (object);
        }

        private void MapAsData([NotNull] UAMemberMappingDefinition memberMappingDefinition, [NotNull] Type targetType,
            [NotNull] object targetObject, [NotNull] MemberInfo memberInfo, [NotNull] UAMappingContext mappingContext,
            [NotNull] UAClientMapper mapper)
        {
            // Both descriptors have to be set by an enclosing node or endpoint level before a data
            // member is reached. Otherwise the source would have no server or node to address.
            if (mappingContext.NodeDescriptor == null)
                throw new MappingException(Resource1.UAMappingProvider_DataMissingNodeDescriptor).
                    SetErrorId(@"BriviNex.{63AB7C8E}");
            if (mappingContext.EndpointDescriptor == null)
                throw new MappingException(Resource1.UAMappingProvider_DataMissingEndpointDescriptor).
                    SetErrorId(@"BriviNex.{54E152F5}");

            UADataAttribute dataAttribute = memberMappingDefinition.DataAttribute;
            Type attributeType = ResolveAttributeType(targetType, targetObject, dataAttribute);

            var mappingSource = new UAClientDataMappingSource(mappingContext.EndpointDescriptor,
                mappingContext.NodeDescriptor,
                dataAttribute.AttributeId, dataAttribute.IndexRangeList, mappingContext.MonitoringParameters,
                mappingContext.SubscriptionParameters, mappingContext.ReadParameters);
            // ParentMapping ties this leaf to the enclosing node mapping in the context. Kind and
            // Operations decide what the mapper does with it, such as reading, writing or
            // subscribing.
            var mapping = new UAClientDataMapping(mappingContext.ParentMapping, attributeType, dataAttribute.Kind,
                dataAttribute.Operations);
            var linkingTarget = new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo);
            // The mapping is only registered here. No server traffic happens until the mapper
            // performs its operations.
            mapper.DefineMapping(mappingSource, mapping, linkingTarget, memberMappingDefinition.MappingTags);
        }

        private void MapAsNode([NotNull] UAMemberMappingDefinition memberMappingDefinition, [NotNull] Type targetType,
            [NotNull] object targetObject, [NotNull] MemberInfo memberInfo, [NotNull] UAMappingContext mappingContext,
            [NotNull] UAClientMapper mapper)
        {
            Type nodeType;

            // A deferred node is not mapped now. Instead the member receives a Func<object>, and
            // each call to it asks the mapper to map the node at that moment.
            if (memberMappingDefinition.NodeAttribute.Deferred)
            {
                nodeType = GetNodeType(memberMappingDefinition, mappingContext);
                // The lambda captures this mapping context and mapper. It keeps them alive for as
                // long as the target member holds the delegate.
                Func<object> lambda = delegate
                {
                    return mapper.DeferredMapNode(mappingContext, nodeType);
                };
                memberInfo.SetValue(targetObject, lambda);
            }
            else
            {
                // A non-deferred node recurses into the members of the member's type, using the
                // context this node level has built.
                MapThroughMember(memberMappingDefinition, targetType, targetObject, memberInfo, mappingContext, mapper);
            }
        }
    }
}
