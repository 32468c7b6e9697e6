using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Diagnostics;


// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.LiveMapping
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// A mapping source for data in OPC Unified Architecture (OPC-UA) specification.
    /// </summary>
    /// <threadsafety instance="false"/>
    [DisplayName(@"OPC-UA Client Data Mapping Source")]
    [Description("A mapping source for data in OPC Unified Architecture (OPC-UA) specification.")]
    [ComVisible(false)]
#pragma warning disable 618
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning restore 618
    public sealed class UAClientDataMappingSource: UAMappingSource
    {
        /// <summary>
        /// Initializes a new instance of the class with specified parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An object that identifies the OPC-UA endpoint (server).
        /// </param>
        /// <param name="nodeDescriptor">
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </param>
        /// <param name="attributeId">
        /// An attribute id that identifies the requested attribute. Using <c>UAAttributeId.Value</c> means reading/monitoring/writing the "value" property
        /// of the node and is sometimes referred to as "data".
        /// </param>
        /// <param name="indexRangeList">
        /// An object of type <see cref="UAIndexRangeList"/> which specifies range or ranges for individual array dimensions.
        /// If <paramref name="attributeId"/> is <c>UAAttributeId.Value</c> and the instance value (or its element specified by an instance of <see cref="UAReadValueId"/>)
        /// is an array, the indexRangeList is mandatory.
        /// </param>
        public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)), null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with specified parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An object that identifies the OPC-UA endpoint (server).
        /// </param>
        /// <param name="nodeDescriptor">
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </param>
        /// <param name="attributeId">
        /// An attribute id that identifies the requested attribute. Using <c>UAAttributeId.Value</c> means reading/monitoring/writing the "value" property
        /// of the node and is sometimes referred to as "data".
        /// </param>
        /// <param name="indexRangeList">
        /// An object of type <see cref="UAIndexRangeList"/> which specifies range or ranges for individual array dimensions.
        /// If <paramref name="attributeId"/> is <c>UAAttributeId.Value</c> and the instance value (or its element specified by an instance of <see cref="UAReadValueId"/>)
        /// is an array, the indexRangeList is mandatory.
        /// </param>
        /// <param name="monitoringParameters">
        /// Contains monitoring parameters (such as the sampling interval, and optional data change filter). A value of null
        /// means using default values of parameters.
        /// </param>
        /// <param name="subscriptionParameters">
        /// Containing subscription parameters, such as the requested update rate. A value of null means using default values
        /// of the parameters.
        /// </param>
        public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [CanBeNull] UAMonitoringParameters monitoringParameters, [CanBeNull] UASubscriptionParameters subscriptionParameters)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)), monitoringParameters, subscriptionParameters, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with specified parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An object that identifies the OPC-UA endpoint (server).
        /// </param>
        /// <param name="nodeDescriptor">
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </param>
        /// <param name="attributeId">
        /// An attribute id that identifies the requested attribute. Using <c>UAAttributeId.Value</c> means reading/monitoring/writing the "value" property
        /// of the node and is sometimes referred to as "data".
        /// </param>
        /// <param name="indexRangeList">
        /// An object of type <see cref="UAIndexRangeList"/> which specifies range or ranges for individual array dimensions.
        /// If <paramref name="attributeId"/> is <c>UAAttributeId.Value</c> and the instance value (or its element specified by an instance of <see cref="UAReadValueId"/>)
        /// is an array, the indexRangeList is mandatory.
        /// </param>
        /// <param name="readParameters">
        /// The read parameters (such as data source or value age).
        /// </param>
        public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [NotNull] UAReadParameters readParameters)
            : this(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)), null, null, Always.PassThroughNonNull(readParameters, nameof(readParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with specified parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An object that identifies the OPC-UA endpoint (server).
        /// </param>
        /// <param name="nodeDescriptor">
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </param>
        /// <param name="attributeId">
        /// An attribute id that identifies the requested attribute. Using <c>UAAttributeId.Value</c> means reading/monitoring/writing the "value" property
        /// of the node and is sometimes referred to as "data".
        /// </param>
        /// <param name="indexRangeList">
        /// An object of type <see cref="UAIndexRangeList"/> which specifies range or ranges for individual array dimensions.
        /// If <paramref name="attributeId"/> is <c>UAAttributeId.Value</c> and the instance value (or its element specified by an instance of <see cref="UAReadValueId"/>)
        /// is an array, the indexRangeList is mandatory.
        /// </param>
        /// <param name="monitoringParameters">
        /// Contains monitoring parameters (such as the sampling interval, and optional data change filter). A value of null
        /// means using default values of parameters.
        /// </param>
        /// <param name="subscriptionParameters">
        /// Containing subscription parameters, such as the requested update rate. A value of null means using default values
        /// of the parameters.
        /// </param>
        /// <param name="readParameters">
        /// The read parameters (such as data source or value age).
        /// </param>
        public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [CanBeNull] UAMonitoringParameters monitoringParameters, [CanBeNull] UASubscriptionParameters subscriptionParameters, [CanBeNull] UAReadParameters readParameters)
            : base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        {
            // Preconditions
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The list itself and every item in it must be non-null. An empty list is allowed and
            // means no index range.
            Always.RequiresAllNotNull(indexRangeList, nameof(indexRangeList));

            // Body
            this.NodeDescriptor = nodeDescriptor;
            this.AttributeId = attributeId;
            this.IndexRangeList = indexRangeList;
            this.MonitoringParameters = monitoringParameters;
            this.SubscriptionParameters = subscriptionParameters;
            this.ReadParameters = readParameters;
        }

        /// <summary>
        /// Determines whether the specified instances are considered equal.
        /// </summary>
        /// <returns>
        /// true if the specified instances are equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        public static bool operator ==([CanBeNull] UAClientDataMappingSource left, [CanBeNull] UAClientDataMappingSource right)
        {
            // object.Equals handles null operands and then calls the virtual Equals, so two nulls
            // compare equal and a single null does not.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances are not equal.
        /// </summary>
        /// <returns>
        /// true if the specified instances are not equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        public static bool operator !=([CanBeNull] UAClientDataMappingSource left, [CanBeNull] UAClientDataMappingSource right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        [DefaultValue(UAAttributeId.Value)]
        [Description(@"Attribute Id. Identifies an attribute of a node.")]
        [DisplayName(@"Attribute ID")]
        public UAAttributeId AttributeId { get; private set; }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [Description(@"List of index ranges for individual array dimensions.")]
        [DisplayName(@"Index Range List")]
        [NotNull, ItemNotNull]
        public UAIndexRangeList IndexRangeList { get; }

        /// <summary>
        /// Contains monitoring parameters (such as the sampling interval, and optional data change filter). A value of null
        /// means using default values of parameters.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description(@"Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
        [DisplayName(@"Monitoring Parameters")]
        public UAMonitoringParameters MonitoringParameters { get; private set; }

        /// <summary>
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </summary>
        [Description(@"The descriptor of the OPC-UA node involved in the operation.")]
        [DisplayName(@"Node Descriptor")]
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }

        /// <summary>
        /// Containing subscription parameters, such as the requested update rate. A value of null means using default values
        /// of the parameters.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description(@"An object containing subscription parameters, such as the requested update rate.")]
        [DisplayName(@"Subscription Parameters")]
        public UASubscriptionParameters SubscriptionParameters { get; private set; }

        /// <summary>
        /// The read parameters (such as data source or value age).
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description(@"The read parameters (such as data source or value age).")]
        [DisplayName(@"Read Parameters")]
        public UAReadParameters ReadParameters { get; private set; }

        /// <summary>
        /// Gets the number of subscriptions tied to this source.
        /// </summary>
        [DefaultValue(0)]
        [Description(@"Gets the number of subscriptions tied to this source.")]
        [DisplayName(@"Subscribed Count")]
        public int SubscribedCount { get; internal set; }

        /// <summary>
        /// Determines whether the specified <c>Object</c> is equal to this instance.
        /// </summary>
        /// <returns>
        /// <c>True</c> if the specified <c>Object</c> is equal to this instance; otherwise, <c>False</c>.
        /// </returns>
        /// <param name="obj">The <c>Object</c> to compare with this instance.
        /// </param>
        public override bool Equals(object obj)
        {
            // Accepts only this exact class. The base Equals below also compares runtime types.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            UAClientDataMappingSource other = obj as UAClientDataMappingSource;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <c>object</c> is equal to the current object.
        /// </summary>
        /// <param name="other">The <c>object</c> to compare with the current object.</param>
        /// <returns><c>True</c> if the specified <c>object</c> is equal to the current object; otherwise, <c>false</c>.</returns>
        public bool Equals([CanBeNull] UAClientDataMappingSource other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Equality covers every addressing and parameter field. SubscribedCount is a runtime
            // counter and is not part of equality.
            return base.Equals(other)
                && object.Equals(other.NodeDescriptor, NodeDescriptor)
                && other.AttributeId == AttributeId
                && object.Equals(other.IndexRangeList, IndexRangeList)
                && object.Equals(other.MonitoringParameters, MonitoringParameters)
                && object.Equals(other.SubscriptionParameters, SubscriptionParameters)
                && object.Equals(other.ReadParameters, ReadParameters);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // SubscribedCount is left out of the hash, as it is left out of equality. Null
            // parameter objects hash as 0.
            return base.GetHashCode() * 397
                ^ NodeDescriptor.GetHashCode()
                ^ AttributeId.GetHashCode()
                ^ IndexRangeList.GetHashCode()
                ^ (MonitoringParameters?.GetHashCode() ?? 0)
                ^ (SubscriptionParameters?.GetHashCode() ?? 0)
                ^ (ReadParameters?.GetHashCode() ?? 0);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Shows only the node. Sources on different endpoints or attributes can print the same
            // text.
            return NodeDescriptor.ToString() ;
        }


        #region Internal

        /// <summary>
        /// The mapper sets this handle when it subscribes. It is not part of equality.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int SubscriptionHandle { get; set; }

        /// <summary>
        /// Handler for data changes on this source's subscription. The event args are cast to
        /// UAAttributeDataResult, and the subscription state must be the UAClientMapper, because
        /// the casts throw otherwise.
        /// </summary>
        internal void DataChangeNotification([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            var attributeDataResult = (UAAttributeDataResult) eventArgs;
            var mapper = (UAClientMapper) eventArgs.Arguments.State;
            foreach (var mapping in Mappings)
            {
                // Mappings that share this source but are not subscribed are skipped, so they are
                // not updated by monitoring.
                if (mapping.Subscribed)
                {
                    // A failure in one mapping is reported through the mapper and does not stop
                    // the remaining mappings from receiving the result.
                    try
                    {
                        mapping.SetResult(attributeDataResult);
                    }
                    catch (Exception exception)
                    {
                        mapper.RaiseUpdateFailure(exception, this);
                    }
                }
            }
        }

        #endregion


        #region Private Members

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Collections.Generic.IEnumerable<UAClientDataMapping> Mappings
        {
            // Assumes every mapping attached to this source is a UAClientDataMapping. Any other
            // mapping type makes enumeration throw.
            get { return base.Mappings.Cast<UAClientDataMapping>(); }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private bool ShouldSerializeIndexRangeList()
        {
            // An empty index range list is treated as the default and is not serialized.
            return IndexRangeList.Count != 0;
        }

        #endregion
    }
}
