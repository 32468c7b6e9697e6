using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA.Operations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Stores options that control the behavior of the <see cref="UAMapper"/> class.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAMappingContext : AbstractMappingContext
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public UAMappingContext()
        {
            // The parameterless form starts from the library defaults for monitoring, read and
            // subscription, so a data-change-filter attribute applied later finds monitoring
            // parameters to attach to. Endpoint, node, namespace and template stay null.
            MonitoringParameters = UAMonitoringParameters.Default;
            ReadParameters = UAReadParameters.Default;
            SubscriptionParameters = UASubscriptionParameters.Default;
        }

        /// <summary>
        /// Creates a new instance of the class, uses an instance of the <see cref="UAMappingContext"/> class as template.
        /// </summary>
        /// <param name="template">An instance of the <see cref="UAMappingContext"/> to be used as template.</param>
        /// <exception cref="ArgumentNullException"><paramref name="template"/> is a null reference.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAMappingContext([NotNull] UAMappingContext template)
            : base(template)
        {
            // The base constructor runs before this check, so a null template reaches the base
            // class first.
            ContractUtils.RequiresNotNull(template, "template");
            // The parameter objects are copied, because ApplyTypeMappingDefinition may change
            // them in place (DataChangeFilter), which must not reach the template.
            EndpointDescriptor = (template.EndpointDescriptor == null) ? null : new UAEndpointDescriptor(template.EndpointDescriptor);
            DefaultNamespaceUriString = template.DefaultNamespaceUriString;
            NodeIdTemplateString = template.NodeIdTemplateString;
            MonitoringParameters = (template.MonitoringParameters == null) ? null : new UAMonitoringParameters(template.MonitoringParameters);
            NodeDescriptor = (template.NodeDescriptor == null) ? null : new UANodeDescriptor(template.NodeDescriptor);
            ReadParameters = (template.ReadParameters == null) ? null : new UAReadParameters(template.ReadParameters);
            SubscriptionParameters = (template.SubscriptionParameters == null) ? null : new UASubscriptionParameters(template.SubscriptionParameters);
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <remarks>
        /// This constructor is intended for ease in defining mappings of data without using any attributes.
        /// In general, however, usage with attributes is preferred.
        /// </remarks>
        /// <param name="endpointDescriptor">The OPC-UA endpoint descriptor.</param>
        /// <param name="monitoringParameters">The monitoring parameters.</param>
        /// <param name="subscriptionParameters">The subscription parameters.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="readParameters">The read parameters.</param>
        public UAMappingContext([CanBeNull] UAEndpointDescriptor endpointDescriptor,
            [CanBeNull] UAMonitoringParameters monitoringParameters, [CanBeNull] UASubscriptionParameters subscriptionParameters,
            [CanBeNull] UANodeDescriptor nodeDescriptor, [CanBeNull] UAReadParameters readParameters)
        {
            // Arguments are stored as given, with no defaults substituted. A null
            // monitoringParameters here makes a later UADataChangeFilterAttribute fail with a
            // MappingException.
            EndpointDescriptor = endpointDescriptor;
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
            NodeDescriptor = nodeDescriptor;
            ReadParameters = readParameters;
        }

        #endregion

        #region Equality Operators

        /// <summary>
        /// Indicates whether two <see cref="UAMappingContext"/> instances are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// true if instances are equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAMappingContext left, [CanBeNull] UAMappingContext right)
        {
            // The static object.Equals call handles nulls. Two null contexts compare equal, a
            // single null compares unequal, and otherwise the overridden Equals decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether two <see cref="UAMappingContext"/> instances are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>
        /// true if instances are not equal, false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAMappingContext left, [CanBeNull] UAMappingContext right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Private Static Methods

        [NotNull]
        private static string ExpandNodeIdTemplate([NotNull] string nodeIdTemplate, [CanBeNull] string parentNodeId, [CanBeNull] string browseName)
        {
            ContractUtils.RequiresNotNull(nodeIdTemplate, "nodeIdTemplate");
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static UADataChangeFilter ResolveDataChangeFilter([CanBeNull] UADataChangeFilter dataChangeFilter,
            [NotNull] UADataChangeFilterAttribute dataChangeFilterAttribute)
        {
            ContractUtils.RequiresNotNull(dataChangeFilterAttribute, "dataChangeFilterAttribute");

            return null;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static UAMonitoringParameters ResolveMonitoringParameters([CanBeNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UAMonitoringAttribute monitoringAttribute)
        {
            ContractUtils.RequiresNotNull(monitoringAttribute, "monitoringAttribute");
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();

            return null;
        }

        [NotNull]
        private static UANodeDescriptor ResolveNodeDescriptor(
            [CanBeNull] UANodeDescriptor nodeDescriptor, [CanBeNull] string defaultNamespaceUriString,
            [CanBeNull] string nodeIdTemplateString, [NotNull] string memberName,
            [NotNull] UANodeAttribute nodeAttribute)
        {
            ContractUtils.RequiresNotNull(nodeAttribute, "nodeDescriptor");
            ContractUtils.RequiresNotNull(memberName, "memberName");
            ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

            return null;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static UAReadParameters ResolveReadParameters([CanBeNull] UAReadParameters readParameters,
            [NotNull] UAReadAttribute readAttribute)
        {
            ContractUtils.RequiresNotNull(readAttribute, "readParameters");
            ContractUtils.EnsuresNotNullResult<UAReadParameters>();

            return null;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private static UASubscriptionParameters ResolveSubscriptionParameters([CanBeNull] UASubscriptionParameters subscriptionParameters,
           [NotNull] UASubscriptionAttribute subscriptionAttribute)
        {
            ContractUtils.RequiresNotNull(subscriptionAttribute, "subscriptionAttribute");
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();

            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the OPC-UA endpoint descriptor.
        /// </summary>
        [CanBeNull]
        public UAEndpointDescriptor EndpointDescriptor { get; set; }

        /// <summary>
        /// Gets or sets the default namespace URI to be used when no namespace URI is explicitly given.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [CanBeNull]
        public string DefaultNamespaceUriString { get; set; }

        /// <summary>  
        /// Gets or sets the NodeId template.
        /// </summary>
        [CanBeNull]
        public string NodeIdTemplateString { get; set; }

        /// <summary>
        /// Gets or sets the monitoring parameters.
        /// </summary>
        [CanBeNull]
        public UAMonitoringParameters MonitoringParameters { get; set; }

        /// <summary>
        /// Gets or sets the node descriptor.
        /// </summary>
        [CanBeNull]
        public UANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// Gets or sets the read parameters.
        /// </summary>
        [CanBeNull]
        public UAReadParameters ReadParameters { get; set; }

        /// <summary>
        /// Gets or sets the subscription parameters.
        /// </summary>
        [CanBeNull]
        public UASubscriptionParameters SubscriptionParameters { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Applies the type mapping definition to the object context.
        /// </summary>
        /// <param name="typeMappingDefinition">The type mapping definition.</param>
        public override void ApplyTypeMappingDefinition(AbstractTypeMappingDefinition typeMappingDefinition)
        {
            base.ApplyTypeMappingDefinition(typeMappingDefinition);
            // This cast assumes the provider only creates UATypeMappingDefinition instances. A
            // definition of any other type throws InvalidCastException after the base has already
            // applied its part.
            var uaTypeMappingDefinition = (UATypeMappingDefinition) typeMappingDefinition;

            if (uaTypeMappingDefinition.MonitoringAttribute != null)
            {
                MonitoringParameters = ResolveMonitoringParameters(MonitoringParameters,
                    uaTypeMappingDefinition.MonitoringAttribute);
            }
            if (uaTypeMappingDefinition.DataChangeFilterAttribute != null)
            {
                // The filter is stored inside the monitoring parameters, so it needs an instance
                // to live on. Because the monitoring attribute is processed just above, a type
                // carrying both attributes gets its filter applied to the freshly resolved
                // parameters, and that order must be kept.
                if (MonitoringParameters == null)
                    throw new MappingException(Resource1.UAMappingContext_ApplyTypeMappingDefinition_UADataChangeFilterAttributeMissingMonitoringParameters);
                MonitoringParameters.DataChangeFilter = ResolveDataChangeFilter(
                    MonitoringParameters.DataChangeFilter, uaTypeMappingDefinition.DataChangeFilterAttribute);
            }
            // A namespace attribute replaces any namespace inherited from an outer context rather
            // than merging with it. The last type definition applied wins.
            if (uaTypeMappingDefinition.NamespaceAttribute != null)
            {
                DefaultNamespaceUriString = uaTypeMappingDefinition.NamespaceAttribute.UriString;
            }
            // The node id template is overwritten in the same way, so the innermost applied type
            // supplies the template.
            if (uaTypeMappingDefinition.NodeIdTemplateAttribute != null)
            {
                NodeIdTemplateString = uaTypeMappingDefinition.NodeIdTemplateAttribute.NodeIdTemplateString;
            }
            if (uaTypeMappingDefinition.ReadAttribute != null)
            {
                ReadParameters = ResolveReadParameters(ReadParameters,
                    uaTypeMappingDefinition.ReadAttribute);
            }
            if (uaTypeMappingDefinition.SubscriptionAttribute != null)
            {
                SubscriptionParameters = ResolveSubscriptionParameters(SubscriptionParameters,
                    uaTypeMappingDefinition.SubscriptionAttribute);
            }
        }

        #endregion

        #region Object Equality

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current object.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override bool Equals(object obj)
        {
            // ReSharper disable RedundantIfElseBlock
            if (obj == null)
            {
                return false;
            }
            else if (ReferenceEquals(this, obj))
            {
                return true;
            }
            else
            {
                // The type test comes before the cast, so objects of other types return false
                // instead of throwing.
                return obj is UAMappingContext && Equals((UAMappingContext) obj);
            }
            // ReSharper restore RedundantIfElseBlock
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply-and-xor wrap on overflow instead of throwing. For
            // example, a base hash of 1 and an endpoint hash of 5 give 1*397 ^ 5 = 392. Null
            // members contribute 0.
            unchecked
            {
                int result = base.GetHashCode();
                // The fields are mixed in a fixed order, so reordering these lines changes every
                // hash value. Equal contexts must still produce equal hashes.
                result = (result*397) ^ ((EndpointDescriptor != null) ? EndpointDescriptor.GetHashCode() : 0);
                result = (result*397) ^ ((DefaultNamespaceUriString != null) ? DefaultNamespaceUriString.GetHashCode() : 0);
                result = (result*397) ^ ((NodeIdTemplateString != null) ? NodeIdTemplateString.GetHashCode() : 0);
                result = (result*397) ^ ((MonitoringParameters != null) ? MonitoringParameters.GetHashCode() : 0);
                result = (result*397) ^ ((NodeDescriptor != null) ? NodeDescriptor.GetHashCode() : 0);
                result = (result*397) ^ ((ReadParameters != null) ? ReadParameters.GetHashCode() : 0);
                result = (result*397) ^ ((SubscriptionParameters != null) ? SubscriptionParameters.GetHashCode() : 0);
                return result;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a deep copy of the object.
        /// </summary>
        /// <returns>A deep copy.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Returns a deep copy of the object.
        /// </summary>
        /// <returns>A deep copy.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private UAMappingContext DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAMappingContext>();

            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method is reached only after the null and reference checks in the public Equals, so
        /// other is never null here.
        /// </summary>
        private bool Equals([NotNull] UAMappingContext other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        #endregion
    }
}
