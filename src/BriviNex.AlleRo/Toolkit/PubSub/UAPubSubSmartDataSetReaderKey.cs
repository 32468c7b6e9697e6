using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

#pragma warning disable CA1040 // Avoid empty interfaces

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Defines the identity and operation mode of a smart data set reader (smart subscriber).
    /// </summary>
    /// <remarks>
    /// <para>
    /// <note type="warning">
    /// While <see cref="UAPubSubSmartDataSetReaderKey"/> and <see cref="UAPubSubDataSetReaderKey"/> are similarly named,
    /// they are different.
    /// They are not interchangeable or related by inheritance.
    /// </note>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public sealed class UAPubSubSmartDataSetReaderKey
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubSmartDataSetReaderKey"/> class.
        /// </summary>
        public UAPubSubSmartDataSetReaderKey(bool assumeTopicTree, [ItemNotNull, NotNull] string[] topicPrefixes,
            [NotNull] UAPublisherId publisherId, int writerGroupId, [CanBeNull] string writerGroupName,
            int dataSetWriterId, [CanBeNull] string dataSetWriterName,
            [ElementsCanBeNull, NotNull] StringObjectDictionary requiredFieldValueDictionary,
            [CanBeNull] UADataSetMetaData dataSetMetaData,
            [NotNull] string originPattern,
            UADataSetFieldContentMask dataSetFieldContentMask,
            double millisecondsMessageReceiveTimeout,
            UAMessageSecurityModes securityMode, [NotNull] string securityGroupId,
            [ItemNotNull, NotNull] UAEndpointDescriptorCollection securityKeyServices,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters,
            [ItemNotNull, NotNull] List<UADataSetReaderTransportParameters> dataSetReaderTransportParametersList,
            [ItemNotNull, NotNull] List<UADataSetReaderMessageParameters> dataSetReaderMessageParametersList,
            [NotNull] UAKeyValueDictionary dataSetReaderPropertyValueDictionary, bool captureMode)
        {
            // Checks run before any property is set, so a rejected argument never leaves a partly
            // built key behind. Arrays and lists are checked for null items as well as for being
            // null themselves.
            Always.RequiresAllNotNull(topicPrefixes, nameof(topicPrefixes));
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            Always.RequiresNotNull(originPattern, nameof(originPattern));
            // Writer group and data set writer identifiers must fit in an unsigned 16-bit range, 0
            // to 65535 inclusive. For example, 65536 or -1 is rejected, while 0 is accepted.
            Always.Requires(writerGroupId is >= 0 and <= 65535, nameof(writerGroupId));
            Always.Requires(dataSetWriterId is >= 0 and <= 65535, nameof(dataSetWriterId));
            Always.RequiresNotNull(requiredFieldValueDictionary, nameof(requiredFieldValueDictionary));
            // A timeout of -1 is allowed alongside any non-negative value, so -1 is the only
            // negative value that passes. A value such as -0.5 or -2 is rejected.
            Always.Requires((millisecondsMessageReceiveTimeout == -1) || (millisecondsMessageReceiveTimeout >= 0), nameof(millisecondsMessageReceiveTimeout));
            Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
            Always.RequiresAllNotNull(securityKeyServices, nameof(securityKeyServices));
            Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));
            Always.RequiresAllNotNull(dataSetReaderTransportParametersList, nameof(dataSetReaderTransportParametersList));
            Always.RequiresAllNotNull(dataSetReaderMessageParametersList, nameof(dataSetReaderMessageParametersList));
            Always.RequiresNotNull(dataSetReaderPropertyValueDictionary, nameof(dataSetReaderPropertyValueDictionary));

            // Arguments are stored by reference, not copied, so a caller that later changes a
            // passed array, list or dictionary also changes this key and its equality result. Use
            // the copy constructor to get an independent key.
            AssumeTopicTree = assumeTopicTree;
            CaptureMode = captureMode;
            DataSetFieldContentMask = dataSetFieldContentMask;
            DataSetMetaData = dataSetMetaData;
            DataSetReaderTransportParametersList = dataSetReaderTransportParametersList;
            DataSetReaderMessageParametersList = dataSetReaderMessageParametersList;
            DataSetReaderPropertyValueDictionary = dataSetReaderPropertyValueDictionary;
            DataSetWriterId = dataSetWriterId;
            DataSetWriterName = dataSetWriterName;
            OriginPattern = originPattern;
            ManagedSecurityGroupParameters = managedSecurityGroupParameters;
            MessageReceiveTimeout = millisecondsMessageReceiveTimeout;
            PublisherId = publisherId;
            RequiredFieldValueDictionary = requiredFieldValueDictionary;
            SecurityGroupId = securityGroupId;
            SecurityKeyServices = securityKeyServices;
            SecurityMode = securityMode;
            TopicPrefixes = topicPrefixes;
            WriterGroupId = writerGroupId;
            WriterGroupName = writerGroupName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubSmartDataSetReaderKey"/> class.
        /// </summary>
        public UAPubSubSmartDataSetReaderKey(bool assumeTopicTree, [ItemNotNull, NotNull] string[] topicPrefixes,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter, [CanBeNull] UADataSetMetaData dataSetMetaData,
            UADataSetFieldContentMask dataSetFieldContentMask, double millisecondsMessageReceiveTimeout,
            UAMessageSecurityModes securityMode, [NotNull] string securityGroupId,
            [ItemNotNull, NotNull] UAEndpointDescriptorCollection securityKeyServices,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters,
            [ItemNotNull, NotNull] List<UADataSetReaderTransportParameters> dataSetReaderTransportParametersList,
            [ItemNotNull, NotNull] List<UADataSetReaderMessageParameters> dataSetReaderMessageParametersList,
            [NotNull] UAKeyValueDictionary dataSetReaderPropertyValueDictionary, bool captureMode)
            : this(assumeTopicTree, Always.PassThroughAllNonNull(topicPrefixes, nameof(topicPrefixes)),
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).PublisherId,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).WriterGroupDescriptor.WriterGroupId,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).WriterGroupDescriptor.Name,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).DataSetWriterDescriptor.DataSetWriterId,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).DataSetWriterDescriptor.Name,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).RequiredFieldValueDictionary,
            dataSetMetaData,
            Always.PassThroughNonNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter)).OriginPattern,
            dataSetFieldContentMask, millisecondsMessageReceiveTimeout,
            securityMode, Always.PassThroughNonNull(securityGroupId, nameof(securityGroupId)),
            Always.PassThroughAllNonNull(securityKeyServices, nameof(securityKeyServices)),
            Always.PassThroughNonNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters)),
            Always.PassThroughAllNonNull(dataSetReaderTransportParametersList, nameof(dataSetReaderTransportParametersList)),
            Always.PassThroughAllNonNull(dataSetReaderMessageParametersList, nameof(dataSetReaderMessageParametersList)),
            Always.PassThroughNonNull(dataSetReaderPropertyValueDictionary, nameof(dataSetReaderPropertyValueDictionary)),
            captureMode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubSmartDataSetReaderKey"/> class, a deep copy of an existing one.
        /// </summary>
        public UAPubSubSmartDataSetReaderKey([NotNull] UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
            : this(Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).AssumeTopicTree,
            (string[])Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).TopicPrefixes.Clone(),
            new UAPublisherId(Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).PublisherId),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).WriterGroupId,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).WriterGroupName,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetWriterId,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetWriterName,
            new StringObjectDictionary(Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).RequiredFieldValueDictionary),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetMetaData == null ?
                null
                : new UADataSetMetaData(smartDataSetReaderKey.DataSetMetaData),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).OriginPattern,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetFieldContentMask,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).MessageReceiveTimeout,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).SecurityMode,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).SecurityGroupId,
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).SecurityKeyServices.TypedClone(),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).ManagedSecurityGroupParameters.TypedClone(),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetReaderTransportParametersList
                .Select(parameters => parameters.TypedClone()).ToList(),
            Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).DataSetReaderMessageParametersList
                .Select(parameters => parameters.TypedClone()).ToList(),
            new UAKeyValueDictionary(), Always.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)).CaptureMode)
        {
            // The property dictionary is filled here instead of being passed in, because each
            // value needs WeakClone and the chained constructor call can only take ready-made
            // arguments. The new key is given an empty dictionary first, then the pairs are added
            // one by one.
            smartDataSetReaderKey.DataSetReaderPropertyValueDictionary
                .ForAll(pair => DataSetReaderPropertyValueDictionary.AddNew(pair.Key, pair.Value.WeakClone()));
        }

        /// <summary>
        /// Determines whether the operands, two instances of the <see cref="UAPubSubSmartDataSetReaderKey"/> class, have the same value.
        /// </summary>
        [Pure]
        public static bool operator ==([CanBeNull] UAPubSubSmartDataSetReaderKey left, [CanBeNull] UAPubSubSmartDataSetReaderKey right)
        {
            // This calls the static object.Equals, so two null operands compare equal and a single
            // null operand compares unequal. Otherwise the call goes to the overridden
            // Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the operands, two instances of the <see cref="UAPubSubSmartDataSetReaderKey"/> class, have different values.
        /// </summary>
        [Pure]
        public static bool operator !=([CanBeNull] UAPubSubSmartDataSetReaderKey left, [CanBeNull] UAPubSubSmartDataSetReaderKey right)
        {
            // This is the negation of the same static comparison, so it gives the same null
            // handling as ==.
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates whether topics may be assumed to form a topic tree without wildcards (such as '+' or '#' in MQTT) in topic names.
        /// </summary>
        public bool AssumeTopicTree
        {
            get;
        }

        /// <summary>
        /// Indicates whether smart data set readers in capture mode shall be used.
        /// </summary>
        public bool CaptureMode
        {
            get;
        }

        /// <summary>
        /// The content mask of the data set fields.
        /// </summary>
        public UADataSetFieldContentMask DataSetFieldContentMask
        {
            get;
        }

        /// <summary>
        /// Contains structure of the data set handled by the readers having this key.
        /// </summary>
        [CanBeNull]
        public UADataSetMetaData DataSetMetaData
        {
            get;
        }

        /// <summary>
        /// Types and expected ordering and presence of the data set reader transport parameters.
        /// </summary>
        [ItemNotNull, NotNull]
        public List<UADataSetReaderTransportParameters> DataSetReaderTransportParametersList
        {
            get;
        }

        /// <summary>
        /// Types and expected ordering and presence of the data set reader message parameters.
        /// </summary>
        [ItemNotNull, NotNull]
        public List<UADataSetReaderMessageParameters> DataSetReaderMessageParametersList
        {
            get;
        }

        /// <summary>
        /// The values of the properties of data set reader smart subscriber, indexed by property name.
        /// </summary>
        [NotNull]
        public UAKeyValueDictionary DataSetReaderPropertyValueDictionary
        {
            get;
        }

        /// <summary>
        /// The expected Identifier of the DataSetWriter.
        /// </summary>
        public int DataSetWriterId
        {
            get;
        }

        /// <summary>
        /// The expected Name of the DataSetWriter.
        /// </summary>
        [CanBeNull]
        public string DataSetWriterName
        {
            get;
        }

        /// <summary>
        /// Parameters of the managed security group.
        /// </summary>
        [NotNull]
        public ManagedSecurityGroupParameters ManagedSecurityGroupParameters
        {
            get;
        }

        /// <summary>
        /// The message receive timeout, in milliseconds.
        /// </summary>
        public double MessageReceiveTimeout
        {
            get;
        }

        /// <summary>
        /// The pattern for the origin of the messages.
        /// </summary>
        [NotNull]
        public string OriginPattern
        {
            get;
        }

        /// <summary>
        /// Identifies the publisher from which we want to receive (in the subscriber case) or to which we want to send (for a publisher).
        /// </summary>
        [NotNull]
        public UAPublisherId PublisherId
        {
            get;
        }

        /// <summary>
        /// The values of the required fields of the messages.
        /// </summary>
        [NotNull, ElementsCanBeNull]
        public StringObjectDictionary RequiredFieldValueDictionary
        {
            get;
        }

        /// <summary>
        /// The identifier of the security group.
        /// </summary>
        [NotNull]
        public string SecurityGroupId
        {
            get;
        }

        /// <summary>
        /// Information about the UA Security Key Services endpoints to connect to.
        /// </summary>
        [ItemNotNull, NotNull]
        public UAEndpointDescriptorCollection SecurityKeyServices
        {
            get;
        }

        /// <summary>
        /// Gets the security mode.
        /// </summary>
        public UAMessageSecurityModes SecurityMode
        {
            get;
        }

        /// <summary>
        /// The collection of topics for receiving network messages.
        /// </summary>
        [ItemNotNull, NotNull]
        public string[] TopicPrefixes
        {
            get;
        }

        /// <summary>
        /// The expected Identifier of the WriterGroup.
        /// </summary>
        public int WriterGroupId
        {
            get;
        }

        /// <summary>
        /// The expected Name of the WriterGroup.
        /// </summary>
        [CanBeNull]
        public string WriterGroupName
        {
            get;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to this instance;; otherwise, <c>false</c>.</returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            // The null check comes first so that the type test and the member-by-member comparison
            // never see a null.
            if (obj == null)
            {
                return false;
            }
            // Reference identity is a shortcut that skips comparing every member, including the
            // sequence comparisons.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The type check uses "is"; since the class is sealed, only another instance of this
            // exact class can match.
            return obj is UAPubSubSmartDataSetReaderKey castObj && Equals(castObj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Implementation is the best effort, not critical.
            unchecked
            {
                // Only a few identity members are hashed; everything else is left to Equals. Keys
                // that are equal always agree on these members, so they get the same hash. Keys
                // that differ only in other members share a hash and are then told apart by
                // Equals.
                var hashCode =  0;
                // A null DataSetMetaData adds 0, so a key without metadata still hashes without
                // throwing.
                hashCode = (hashCode * 397) ^ (DataSetMetaData != null ? DataSetMetaData.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DataSetWriterId;
                hashCode = (hashCode * 397) ^ PublisherId.GetHashCode();
                hashCode = (hashCode * 397) ^ WriterGroupId;
                return hashCode;
            }
        }

        /// <summary>
        /// Every member takes part in value equality. Arrays and lists are compared element by
        /// element in order, so the same items in a different order count as unequal. The parameter
        /// must not be null; the public Equals makes sure of that.
        /// </summary>
        private bool Equals([NotNull] UAPubSubSmartDataSetReaderKey other)
        {
            return
                (this.AssumeTopicTree == other.AssumeTopicTree) &&
                (this.CaptureMode == other.CaptureMode) &&
                (this.DataSetFieldContentMask == other.DataSetFieldContentMask) &&
                Equals(this.DataSetMetaData, other.DataSetMetaData) &&
                this.DataSetReaderPropertyValueDictionary.Equals(other.DataSetReaderPropertyValueDictionary) &&
                (this.DataSetWriterId == other.DataSetWriterId) &&
                (this.DataSetWriterName == other.DataSetWriterName) &&
                this.DataSetReaderTransportParametersList.SequenceEqual(other.DataSetReaderTransportParametersList) &&
                this.DataSetReaderMessageParametersList.SequenceEqual(other.DataSetReaderMessageParametersList) &&
                this.ManagedSecurityGroupParameters == other.ManagedSecurityGroupParameters &&
                (this.MessageReceiveTimeout == other.MessageReceiveTimeout) &&
                (this.OriginPattern == other.OriginPattern) &&
                this.PublisherId.Equals(other.PublisherId) &&
                this.RequiredFieldValueDictionary.Equals(other.RequiredFieldValueDictionary) &&
                (this.SecurityGroupId == other.SecurityGroupId) &&
                this.SecurityKeyServices.SequenceEqual(other.SecurityKeyServices) &&
                (this.SecurityMode == other.SecurityMode) &&
                this.TopicPrefixes.SequenceEqual(other.TopicPrefixes) &&
                (this.WriterGroupId == other.WriterGroupId) &&
                (this.WriterGroupName == other.WriterGroupName);
        }
    }
}
