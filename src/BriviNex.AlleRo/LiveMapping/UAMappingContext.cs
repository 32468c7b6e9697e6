using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Navigation.Extensions;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Persistence.Stores.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Annotations;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.LiveMapping;

/// <summary>
/// Mapping context for the OPC Unified Architecture (OPC-UA).
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UAMappingContext : AbstractMappingContext
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAMappingContext"/> class.
    /// </summary>
    public UAMappingContext()
    {
        // A parameterless context starts with default monitoring, read and subscription
        // parameters, while endpoint, node and namespace stay null until attributes supply them.
        MonitoringParameters = UAMonitoringParameters.Default;
        ReadParameters = UAReadParameters.Default;
        SubscriptionParameters = EasyUAClientStaticData.CreateSubscriptionParameters();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAMappingContext"/> class.
    /// </summary>
    /// <param name="template">Template, to copy the settings from.</param>
    public UAMappingContext([NotNull] UAMappingContext template)
        : base(template.PassThroughNonNull(nameof(template)))
    {
        // Each descriptor and parameter object is copied rather than shared, so a clone can be
        // changed without touching the template; null stays null.
        EndpointDescriptor = (template.EndpointDescriptor == null) ? null : new UAEndpointDescriptor(template.EndpointDescriptor);
        // Strings are immutable, so sharing them with the template is harmless.
        DefaultNamespaceUriString = template.DefaultNamespaceUriString;
        NodeIdTemplateString = template.NodeIdTemplateString;
        MonitoringParameters = (template.MonitoringParameters == null) ? null : new UAMonitoringParameters(template.MonitoringParameters);
        NodeDescriptor = (template.NodeDescriptor == null) ? null : new UANodeDescriptor(template.NodeDescriptor);
        ReadParameters = (template.ReadParameters == null) ? null : new UAReadParameters(template.ReadParameters);
        SubscriptionParameters = (template.SubscriptionParameters == null) ? null : new UASubscriptionParameters(template.SubscriptionParameters);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAMappingContext"/> class.
    /// </summary>
    /// <param name="endpointDescriptor">UA endpoint descriptor.</param>
    /// <param name="monitoringParameters">Monitoring parameters</param>
    /// <param name="subscriptionParameters">Subscription parameters</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="readParameters">Read parameters.</param>
    public UAMappingContext([CanBeNull] UAEndpointDescriptor? endpointDescriptor, [CanBeNull] UAMonitoringParameters? monitoringParameters,
        [CanBeNull] UASubscriptionParameters? subscriptionParameters,
        [CanBeNull] UANodeDescriptor? nodeDescriptor, [CanBeNull] UAReadParameters? readParameters)
    {
        // The objects passed in are stored as given, not copied, so later changes to them show up
        // in this context.
        EndpointDescriptor = endpointDescriptor;
        MonitoringParameters = monitoringParameters;
        SubscriptionParameters = subscriptionParameters;
        NodeDescriptor = nodeDescriptor;
        ReadParameters = readParameters;
    }

    #endregion
    // Class members

    #region Properties

    /// <summary>
    /// Gets or sets the UA endpoint descriptor.
    /// </summary>
    [CanBeNull]
    public UAEndpointDescriptor? EndpointDescriptor { get; set; }

    /// <summary>
    /// Gets or sets the default namespace URI.
    /// </summary>
    [CanBeNull]
    [Description("Default namespace URI, used when no namespace is specified" +
        " in browse path elements or node Ids.")]
    [DisplayName("Default Namespace URI")]
    [PropertyBehavior(false)]
    public Uri? DefaultNamespaceUri
    {
        // A string that UriUtilities.SafeCreate cannot turn into a URI gives whatever that helper
        // returns, while the string itself is kept.
        get =>
            (DefaultNamespaceUriString == null) ? null : UriUtilities.SafeCreate(DefaultNamespaceUriString);
        // OriginalString keeps the text as the caller wrote it, so reading DefaultNamespaceUri
        // back may not normalize it.
        set =>
            DefaultNamespaceUriString = value?.OriginalString;
    }

    /// <summary>
    /// Gets or sets the default namespace URI string.
    /// </summary>
    [CanBeNull]
    public string? DefaultNamespaceUriString { get; set; }

    /// <summary>
    /// Gets or sets the node Id template string.
    /// </summary>
    [CanBeNull]
    public string? NodeIdTemplateString { get; set; }

    /// <summary>
    /// Gets or sets the monitoring parameters.
    /// </summary>
    [CanBeNull]
    public UAMonitoringParameters? MonitoringParameters { get; set; }

    /// <summary>
    /// Gets or sets the node descriptor.
    /// </summary>
    [CanBeNull]
    public UANodeDescriptor? NodeDescriptor { get; set; }

    /// <summary>
    /// Gets or sets the read parameters.
    /// </summary>
    [CanBeNull]
    public UAReadParameters? ReadParameters { get; set; }

    /// <summary>
    /// Gets or sets the subscription parameters.
    /// </summary>
    [CanBeNull]
    public UASubscriptionParameters? SubscriptionParameters { get; set; }

    #endregion

    #region Operators

    /// <summary>
    /// Implements the = operator.
    /// </summary>
    public static bool operator ==([CanBeNull] UAMappingContext? left, [CanBeNull] UAMappingContext? right)
    {
        // object.Equals handles null on either side before calling the overridden Equals, so two
        // nulls compare equal.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Implements the != operator.
    /// </summary>
    public static bool operator !=([CanBeNull] UAMappingContext? left, [CanBeNull] UAMappingContext? right)
    {
        return !object.Equals(left, right);
    }

    #endregion

    /// <summary>
    /// Expands the node Id template.
    /// </summary>
    /// <param name="nodeIdTemplate">The node Id template.</param>
    /// <param name="parentNodeId">The parent node Id.</param>
    /// <param name="browseName">The browse name.</param>
    /// <returns>Resulting node Id.</returns>
    /// <exception cref="MappingException">[BriviNex.{A36FFB15}]
    ///   <para>Node Id template contains unresolved variables.</para>
    /// </exception>
    [NotNull]
    private static string ExpandNodeIdTemplate([NotNull] string nodeIdTemplate,
        [CanBeNull] string? parentNodeId, [CanBeNull] string? browseName)
    {
        // Construct the variable store
        VariableParameterResolver<object?> variableStore = new();

        // Fill in variables (use nulls, if absent)
        if (parentNodeId != null)
            variableStore.SetVariable("ParentNodeId", parentNodeId);
        // Variables absent here stay unset, so a template that names them ends up in the
        // unresolved list and throws below.
        if (browseName != null)
            variableStore.SetVariable("BrowseName", browseName);

        var macroExpander = new MacroExpander(variableStore);
        // Expansion always runs over the whole template; unresolved macros are gathered rather
        // than thrown at once, so the error can list them all.
        string result = macroExpander.ExpandString(nodeIdTemplate, out var unresolvedMacros);

        // Check unresolved variables
        var unresolvedParameterNames = unresolvedMacros as string[] ?? unresolvedMacros.ToArray();
        // Count is taken on the materialized array so the enumeration is not run twice.
        int count = unresolvedParameterNames.Count();
        if (count > 0)
        {
            // The message gives the count, the template and each missing name in quotes, e.g. 2
            // names become "\"A\", \"B\"".
            throw new MappingException(string.Format(
                CultureInfo.CurrentCulture, Resource1.UAMappingContext_ExpandNodeIdTemplate_Errors,
                count, nodeIdTemplate, string.Join(", ",
                unresolvedParameterNames.Select((s) => string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s)))))
                .SetErrorId(@"BriviNex.{A36FFB15}");
        }

        return result;
    }

    /// <summary>
    /// Resolves the data change filter.
    /// </summary>
    /// <param name="dataChangeFilter">Data change filter.</param>
    /// <param name="dataChangeFilterAttribute">The data change filter attribute.</param>
    /// <returns>
    ///  Value.
    /// </returns>
    [CanBeNull]
    private static UADataChangeFilter? ResolveDataChangeFilter([CanBeNull] UADataChangeFilter? dataChangeFilter,
        [NotNull] UADataChangeFilterAttribute dataChangeFilterAttribute)
    {
        // A disabled attribute clears any existing filter instead of leaving it in place.
        if (!dataChangeFilterAttribute.Enabled)
            return null;

        // The incoming filter is ignored; only the attribute's deadband and trigger settings are
        // used.
        return new UADataChangeFilter(dataChangeFilterAttribute.DeadbandType, dataChangeFilterAttribute.DeadbandValue,
            dataChangeFilterAttribute.Trigger);
    }

    /// <summary>
    /// Resolves the monitoring parameters.
    /// </summary>
    /// <param name="monitoringParameters">Monitoring parameters.</param>
    /// <param name="monitoringAttribute">The monitoring attribute.</param>
    /// <returns>
    ///  Value.
    /// </returns>
    [NotNull]
    private static UAMonitoringParameters ResolveMonitoringParameters([CanBeNull] UAMonitoringParameters? monitoringParameters,
        [NotNull] UAMonitoringAttribute monitoringAttribute)
    {
        // Sampling interval and queue size come from the attribute, while the existing data change
        // filter is carried over so that a monitoring attribute does not drop it.
        return new UAMonitoringParameters(monitoringAttribute.SamplingInterval, monitoringParameters?.DataChangeFilter, monitoringAttribute.QueueSize);
    }

    /// <summary>
    /// Resolves the node descriptor.
    /// </summary>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="defaultNamespaceUriString">Default namespace URI string.</param>
    /// <param name="nodeIdTemplateString">Node Id template string.</param>
    /// <param name="memberName">Member name.</param>
    /// <param name="nodeAttribute">The node attribute.</param>
    /// <returns>Value.</returns>
    [NotNull]
    private static UANodeDescriptor ResolveNodeDescriptor([CanBeNull] UANodeDescriptor? nodeDescriptor,
        [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString,
        [CanBeNull] string? nodeIdTemplateString, [NotNull] string memberName, [NotNull] UANodeAttribute nodeAttribute)
    {
        // With no descriptor, the defaults are used for both node Id and browse path.
        UANodeId nodeId = (nodeDescriptor == null)? UANodeDescriptor.DefaultNodeId : nodeDescriptor.NodeId;
        UABrowsePath browsePath = (nodeDescriptor == null)? UANodeDescriptor.DefaultBrowsePath : nodeDescriptor.BrowsePath;
        // A null browse path is rooted at the Objects folder so that relative member paths have a
        // starting point.
        if (browsePath.IsNull)
        {
            browsePath = new UABrowsePath(UAObjectIds.ObjectsFolder);
        }

        // We'll now always work with a copy, e.g. so we don't damage the original browse path
        // if a parse error occurs in the middle of processing.
        var workingBrowsePath = browsePath.TypedClone();

        // An explicit browse path on the attribute wins; the member name is used only when there
        // is none but a default namespace exists.
        string? browsePathFromAttribute = nodeAttribute.BrowsePath;
        if (browsePathFromAttribute == null && defaultNamespaceUriString != null)
        {
            // This builds a single forward step named after the member in the default namespace
            // and formats it back to text for Combine.
            browsePathFromAttribute = new UABrowsePathElement(UABrowsePathElementType.AnyHierarchical,
                new UAQualifiedName(defaultNamespaceUriString, memberName)).Format(defaultNamespaceUriString);
        }

        // With neither an attribute browse path nor a default namespace, the browse path is left
        // unchanged and the node Id is kept.
        if (browsePathFromAttribute != null)
        {
            // Combine appends to the copy, so the inherited path grows by one level per nested
            // member.
            workingBrowsePath.Combine(browsePathFromAttribute, defaultNamespaceUriString);

            // Without a node Id template, reset the node Id
            if (nodeIdTemplateString == null)
                nodeId = UANodeId.Null;
        }

        // An explicit node Id beats the template and any node Id inherited from the parent.
        if (nodeAttribute.NodeId != null)
        {
            nodeId = UANodeId.Parse(nodeAttribute.NodeId, defaultNamespaceUriString);
        }
        else if (nodeIdTemplateString != null)
        {
            // BrowseName is the last element of the working path, or unset when the path is empty,
            // in which case a template using it throws.
            string? browseName = null;
            if (!workingBrowsePath.IsEmpty)
                browseName = workingBrowsePath.Elements.Last().ToString();
            // ParentNodeId is the inherited node Id, or Null if it was reset above, passed as text
            // so the template can build on it.
            nodeId = (UANodeId)ExpandNodeIdTemplate(nodeIdTemplateString, (string)nodeId, browseName);
        }

        // The result always holds the working copy, never the original browse path instance.
        return new UANodeDescriptor(nodeId, workingBrowsePath);
    }

    /// <summary>
    /// Resolves the read parameters.
    /// </summary>
    /// <param name="readParameters">Read parameters.</param>
    /// <param name="readAttribute">The read attribute.</param>
    /// <returns>
    ///  Value.
    /// </returns>
    [NotNull]
    private static UAReadParameters ResolveReadParameters([CanBeNull] UAReadParameters? readParameters,
        [NotNull] UAReadAttribute readAttribute)
    {
        // Only the attribute's maximum age is used; the existing read parameters are replaced.
        return new UAReadParameters(readAttribute.MaximumAge);
    }

    /// <summary>
    /// Resolves the subscription parameters.
    /// </summary>
    /// <param name="subscriptionParameters">Subscription ParameterS.</param>
    /// <param name="subscriptionAttribute">The subscription attribute.</param>
    /// <returns>
    ///  Value.
    /// </returns>
    [NotNull]
    private static UASubscriptionParameters ResolveSubscriptionParameters([CanBeNull] UASubscriptionParameters? subscriptionParameters,
        [NotNull] UASubscriptionAttribute subscriptionAttribute)
    {
        // Publishing interval and priority come wholly from the attribute, so any earlier
        // subscription parameters are replaced.
        return new UASubscriptionParameters(subscriptionAttribute.PublishingInterval, subscriptionAttribute.Priority);
    }

    /// <summary>
    /// Applies the member mapping definition (member of a .NET object).
    /// </summary>
    /// <param name="memberMappingDefinition">The member mapping definition.</param>
    public override void ApplyMemberMappingDefinition(AbstractMemberMappingDefinition memberMappingDefinition)
    {
        // Contract
        Always.RequiresNotNull(memberMappingDefinition, nameof(memberMappingDefinition));

        // Base settings are applied first, before the UA-specific attributes below.
        base.ApplyMemberMappingDefinition(memberMappingDefinition);

        // A direct cast: passing any other definition type throws InvalidCastException.
        var typedMemberMappingDefinition = (UAMemberMappingDefinition)memberMappingDefinition;

        UAEndpointAttribute? endpointAttribute = typedMemberMappingDefinition.EndpointAttribute;
        if (endpointAttribute != null)
        {
            string? urlString = endpointAttribute.UrlString;
            if (urlString == null)
                throw new MappingException(Resource1.UAMappingContext_ApplyMemberMappingDefinition_UAEndpointAttributeMissingUrlString)
                    .SetErrorId(@"BriviNex.{5FDEDE4E}");
            // An endpoint attribute without a URL is an error rather than being skipped, and any
            // earlier endpoint is replaced.
            EndpointDescriptor = new UAEndpointDescriptor(urlString);
        }

        // Monitoring is resolved before the filter so that a filter on the same member attaches to
        // the new parameters.
        if (typedMemberMappingDefinition.MonitoringAttribute != null)
        {
            MonitoringParameters = ResolveMonitoringParameters(MonitoringParameters, typedMemberMappingDefinition.MonitoringAttribute);
        }
            
        if (typedMemberMappingDefinition.DataChangeFilterAttribute != null)
        {
            // A filter needs monitoring parameters to live in; a context built with null
            // monitoring and no monitoring attribute fails here.
            if (MonitoringParameters == null)
                throw new MappingException(Resource1.UAMappingContext_ApplyMemberMappingDefinition_UADataChangeFilterAttributeMissingMonitoringParameters).SetErrorId(@"BriviNex.{8C9A74E4}");
            // This changes the parameters object in place; since the copying constructor
            // duplicates it, a parent context's object stays untouched.
            MonitoringParameters.DataChangeFilter = ResolveDataChangeFilter(MonitoringParameters.DataChangeFilter, typedMemberMappingDefinition.DataChangeFilterAttribute);
        }
            
        if (typedMemberMappingDefinition.SubscriptionAttribute != null)
        {
            SubscriptionParameters = ResolveSubscriptionParameters(SubscriptionParameters, typedMemberMappingDefinition.SubscriptionAttribute);
        }

        if (typedMemberMappingDefinition.NodeAttribute != null)
        {
            // The node descriptor uses namespace and template set by type-level attributes, so
            // type definitions must be applied before member definitions.
            NodeDescriptor = ResolveNodeDescriptor(NodeDescriptor, DefaultNamespaceUriString, NodeIdTemplateString, memberMappingDefinition.Name, typedMemberMappingDefinition.NodeAttribute);
        }

        if (typedMemberMappingDefinition.ReadAttribute != null)
        {
            ReadParameters = ResolveReadParameters(ReadParameters, typedMemberMappingDefinition.ReadAttribute);
        }
    }

    /// <summary>
    /// Applies the type mapping definition.
    /// </summary>
    /// <param name="typeMappingDefinition">The type mapping definition.</param>
    public override void ApplyTypeMappingDefinition(AbstractTypeMappingDefinition typeMappingDefinition)
    {
        // Contract
        Always.RequiresNotNull(typeMappingDefinition, nameof(typeMappingDefinition));

        // Type-level attributes set the defaults that member-level attributes later refine or
        // override.
        base.ApplyTypeMappingDefinition(typeMappingDefinition);

        // A direct cast: passing any other definition type throws InvalidCastException.
        var typedTypeMappingDefinition = (UATypeMappingDefinition)typeMappingDefinition;

        // Monitoring comes first here as well, so a filter on the same type attaches to the new
        // parameters.
        if (typedTypeMappingDefinition.MonitoringAttribute != null)
        {
            MonitoringParameters = ResolveMonitoringParameters(MonitoringParameters, typedTypeMappingDefinition.MonitoringAttribute);
        }
            
        if (typedTypeMappingDefinition.DataChangeFilterAttribute != null)
        {
            if (MonitoringParameters == null)
                throw new MappingException(Resource1.UAMappingContext_ApplyTypeMappingDefinition_UADataChangeFilterAttributeMissingMonitoringParameters)
                    .SetErrorId(@"BriviNex.{9282A633}");
            MonitoringParameters.DataChangeFilter = ResolveDataChangeFilter(MonitoringParameters.DataChangeFilter, typedTypeMappingDefinition.DataChangeFilterAttribute);
        }

        if (typedTypeMappingDefinition.NamespaceAttribute != null)
        {
            // This overwrites the inherited namespace, and may set it to null if the attribute
            // gives no URI.
            DefaultNamespaceUriString = typedTypeMappingDefinition.NamespaceAttribute.UriString;
        }

        if (typedTypeMappingDefinition.NodeIdTemplateAttribute != null)
        {
            // The template is stored only; it is expanded per member in ResolveNodeDescriptor.
            NodeIdTemplateString = typedTypeMappingDefinition.NodeIdTemplateAttribute.NodeIdTemplateString;
        }

        if (typedTypeMappingDefinition.ReadAttribute != null)
        {
            ReadParameters = ResolveReadParameters(ReadParameters, typedTypeMappingDefinition.ReadAttribute);
        }

        if (typedTypeMappingDefinition.SubscriptionAttribute != null)
        {
            SubscriptionParameters = ResolveSubscriptionParameters(SubscriptionParameters, typedTypeMappingDefinition.SubscriptionAttribute);
        }
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        // Null (cannot be this)
        if (obj == null)
            return false;

        // Reference types: if same reference, they must be equal
        if (ReferenceEquals(this, obj))
            return true;

        // Actual type
        if (!(obj is UAMappingContext other))
            return false;

        // Fields
        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Unchecked lets the multiply-and-xor wrap on overflow instead of throwing.
        unchecked
        {
            // The base hash is included so contexts differing only in base state hash differently.
            int result = base.GetHashCode();
            // The fields are folded in the same order Equals compares them; null fields add 0.
            result = (result * 397) ^ (EndpointDescriptor?.GetHashCode() ?? 0);
            result = (result * 397) ^ (DefaultNamespaceUriString?.GetHashCode() ?? 0);
            result = (result * 397) ^ (NodeIdTemplateString?.GetHashCode() ?? 0);
            result = (result * 397) ^ (MonitoringParameters?.GetHashCode() ?? 0);
            result = (result * 397) ^ (NodeDescriptor?.GetHashCode() ?? 0);
            result = (result * 397) ^ (ReadParameters?.GetHashCode() ?? 0);
            result = (result * 397) ^ (SubscriptionParameters?.GetHashCode() ?? 0);
            return result;
        }
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Clone always returns a full deep copy made by the copying constructor.
        return DeepClone();
    }

    /// <summary>
    /// Returns an independent deep copy of this object.
    /// </summary>
    [NotNull]
    private UAMappingContext DeepClone()
    {
        // The copying constructor duplicates every descriptor and parameter object, so the copy
        // shares no mutable state.
        return new UAMappingContext(this);
    }

    /// <summary>
    /// Equality test.
    /// </summary>
    private bool Equals([NotNull] UAMappingContext other)
    {
        // Strings are compared ordinally; the other fields rely on their own Equals overrides.
        return base.Equals(other) &&
            Equals(EndpointDescriptor, other.EndpointDescriptor) &&
            string.Equals(DefaultNamespaceUriString, other.DefaultNamespaceUriString) &&
            string.Equals(NodeIdTemplateString, other.NodeIdTemplateString) &&
            Equals(MonitoringParameters, other.MonitoringParameters) &&
            Equals(NodeDescriptor, other.NodeDescriptor) &&
            Equals(ReadParameters, other.ReadParameters) &&
            Equals(SubscriptionParameters, other.SubscriptionParameters);
    }
}
