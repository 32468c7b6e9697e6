using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel;
using JetBrains.Annotations;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.LiveMapping;

/// <summary>
/// A pre-made base class for mapping OPC Unified Architecture (OPC-UA) nodes.
/// Contains commonly used meta-members.
/// </summary>
[ComVisible(false)]
[DisplayName("OPC-UA Mapped Node")]
[Description("A pre-made base class for mapping OPC Unified Architecture (OPC-UA) nodes." +
    " Contains commonly used meta-members.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[UAType]
public class UAMappedNode : MappedObject
{
    /// <summary>
    /// Gets the enumeration of the mappings defined directly on the target object.
    /// </summary>
    [CanBeNull]
    [DisplayName("Data Mappings")]
    [Description("An enumeration of OPC-UA data mappings defined directly on the target object.")]
    [DefaultValue(null)]
    public IEnumerable<UAMapping> DataMappings
    {
        get
        {
            // Mappings may be null, and the null-conditional below then yields null instead of an
            // empty sequence.
            IEnumerable<AbstractMapping> mappings = Mappings;
            // Only client data mappings are kept; the cast to UAMapping relies on
            // UAClientDataMapping deriving from it.
            return mappings
                ?.Where((mapping) => mapping is UAClientDataMapping)
                .Cast<UAMapping>();
        }
    }

    /// <summary>
    /// Gets or sets the UA endpoint descriptor.
    /// </summary>
    [CanBeNull]
    [DisplayName("Endpoint Descriptor")]
    [Description("The OPC-UA server involved in the operation.")]
    [DefaultValue(null)]
    [MetaMember(nameof(UAMappingContext.EndpointDescriptor))]
    public UAEndpointDescriptor? EndpointDescriptor { get; set; }

    /// <summary>
    /// Gets or sets the monitoring parameters.
    /// </summary>
    [CanBeNull]
    [DisplayName("Monitoring Parameters")]
    [Description("An object containing monitoring parameters, such as the sampling interval, and optional data change filter.")]
    [DefaultValue(null)]
    [MetaMember(nameof(UAMappingContext.MonitoringParameters))]
    public UAMonitoringParameters? MonitoringParameters { get; set; }

    /// <summary>
    /// Gets or sets the node descriptor.
    /// </summary>
    [CanBeNull]
    [DisplayName("Node Descriptor")]
    [Description("The descriptor of the OPC-UA node involved in the operation.")]
    [DefaultValue(null)]
    [MetaMember(nameof(UAMappingContext.NodeDescriptor))]
    public UANodeDescriptor? NodeDescriptor { get; set; }

    /// <summary>
    /// Gets or sets the read parameters.
    /// </summary>
    [CanBeNull]
    [DisplayName("Read Parameters")]
    [Description("The read parameters (such as the maximum age of the value).")]
    [DefaultValue(null)]
    [MetaMember(nameof(UAMappingContext.ReadParameters))]
    public UAReadParameters? ReadParameters { get; set; }

    /// <summary>
    /// Gets or sets the subscription parameters.
    /// </summary>
    [CanBeNull]
    [DisplayName("Subscription Parameters")]
    [Description("An object containing subscription parameters, such as the publishing interval.")]
    [DefaultValue(null)]
    [MetaMember(nameof(UAMappingContext.SubscriptionParameters))]
    public UASubscriptionParameters? SubscriptionParameters { get; set; }
}
