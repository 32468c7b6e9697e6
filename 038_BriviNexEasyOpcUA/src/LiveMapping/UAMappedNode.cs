using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region UAMappedNode Class

    /// <summary>
    /// Equivalent to a class marked by the <see cref="UATypeAttribute"/>, as an object.
    /// </summary>
    [ComVisible(false), Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [UAType]
    public class UAMappedNode : MappedObject
    {
        #region Public Properties

        /// <summary>
        /// An enumeration of OPC-UA data mappings defined directly on the target object.
        /// </summary>
        [Description("An enumeration of OPC-UA data mappings defined directly on the target object.")]
        [DefaultValue(null), CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IEnumerable<UAMapping> DataMappings
        {
            // Only UAClientDataMapping entries are kept, so any other mapping kind on the object
            // is hidden from this view. When Mappings is null this returns null rather than an
            // empty sequence, so callers must check for null before enumerating.
            get { return Mappings == null ? null : Mappings.Where(mapping => mapping is UAClientDataMapping).Cast<UAMapping>(); }
        }

        /// <summary>
        /// The OPC-UA server involved in the operation.
        /// </summary>
        [MetaMember("EndpointDescriptor")]
        [Description("The OPC-UA server involved in the operation.")]
        [DefaultValue(null), CanBeNull]
        public UAEndpointDescriptor EndpointDescriptor { get; set; }

        /// <summary>
        /// An object containing monitoring parameters, such as the sampling interval, and optional data change filter.
        /// </summary>
        [MetaMember("MonitoringParameters")]
        [Description("An object containing monitoring parameters, such as the sampling interval, and optional data change filter.")]
        [DefaultValue(null), CanBeNull]
        public UAMonitoringParameters MonitoringParameters { get; set; }

        /// <summary>
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </summary>
        [MetaMember("NodeDescriptor")]
        [Description("The descriptor of the OPC-UA node involved in the operation.")]
        [DefaultValue(null), CanBeNull]
        public UANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// The read parameters (such as the maximum age of the value).
        /// </summary>
        [MetaMember("ReadParameters")]
        [Description("The read parameters (such as the maximum age of the value).")]
        [DefaultValue(null), CanBeNull]
        public UAReadParameters ReadParameters { get; set; }

        /// <summary>
        /// An object containing subscription parameters, such as the publishing interval.
        /// </summary>
        [MetaMember("SubscriptionParameters")]
        [Description("An object containing subscription parameters, such as the publishing interval.")]
        [DefaultValue(null), CanBeNull]
        public UASubscriptionParameters SubscriptionParameters { get; set; }

        #endregion
    }

    #endregion
}
