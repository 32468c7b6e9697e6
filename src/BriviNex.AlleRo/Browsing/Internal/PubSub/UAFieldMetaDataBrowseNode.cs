using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Internal.Extensions;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// A node that represents an OPC UA PubSub field meta-data element.
/// </summary>
// Type registration
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[DisplayName("OPC UA Field Metadata")]
[Facet(
    "BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal.UAFieldMetaDataBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
public class UAFieldMetaDataBrowseNode :
    WrapperNonNull<UAFieldMetaData>, IUADataSetFieldBrowseNode
{
    #region Private fields

    /// <summary>
    /// Null means no sibling writer elements are known. When a list is set, the property setter
    /// rejects any null item.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    [ItemNotNull]
    private IReadOnlyList<UADataSetWriterElement> _groupDataSetWriterElements;

    /// <summary>
    /// This starts as an empty string so the NotNull invariant holds before anyone sets the name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _publishedDataSetName = "";

    #endregion


    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fieldMetaData">OPC UA field meta-data.</param>
    /// <param name="fieldIndex">Field index.</param>
    public UAFieldMetaDataBrowseNode([NotNull] UAFieldMetaData fieldMetaData, int? fieldIndex)
        : base(Always.PassThroughNonNull(fieldMetaData, nameof(fieldMetaData)))
    {
        // Every settable context property starts out null, except the published dataset name,
        // which starts out empty.
        FieldIndex = fieldIndex;
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="fieldMetaDataBrowseNode">The object to copy data from.</param>
    public UAFieldMetaDataBrowseNode([NotNull] UAFieldMetaDataBrowseNode fieldMetaDataBrowseNode)
        : base(Always.PassThroughNonNull(fieldMetaDataBrowseNode, nameof(fieldMetaDataBrowseNode)))
    {
        // The base copy shares the wrapped field meta-data. The descriptors and elements set
        // through the properties are shared with the source as well.
        FieldIndex = fieldMetaDataBrowseNode.FieldIndex;
        DataSetMetaData = fieldMetaDataBrowseNode.DataSetMetaData;
        DataSetWriterElement = fieldMetaDataBrowseNode.DataSetWriterElement;
        DataSetWriterDescriptor = fieldMetaDataBrowseNode.DataSetWriterDescriptor;
        _groupDataSetWriterElements = fieldMetaDataBrowseNode._groupDataSetWriterElements;
        PublishedDataSetElement = fieldMetaDataBrowseNode.PublishedDataSetElement;
        _publishedDataSetName = fieldMetaDataBrowseNode._publishedDataSetName;
        PublishedDataSetSourceElement = fieldMetaDataBrowseNode.PublishedDataSetSourceElement;
        PubSubConfigurationElement = fieldMetaDataBrowseNode.PubSubConfigurationElement;
        PubSubConnectionDescriptor = fieldMetaDataBrowseNode.PubSubConnectionDescriptor;
        PubSubConnectionElement = fieldMetaDataBrowseNode.PubSubConnectionElement;
        PubSubResolverDescriptor = fieldMetaDataBrowseNode.PubSubResolverDescriptor;
        WriterGroupElement = fieldMetaDataBrowseNode.WriterGroupElement;
        WriterGroupDescriptor = fieldMetaDataBrowseNode.WriterGroupDescriptor;
    }

    #endregion


    #region Operators

    /// <summary>
    /// Determines whether two specified <see cref="UAFieldMetaDataBrowseNode"/> objects have
    /// the same value.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has the same value as <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator ==([CanBeNull] UAFieldMetaDataBrowseNode left, [CanBeNull] UAFieldMetaDataBrowseNode right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified <see cref="UAFieldMetaDataBrowseNode"/> objects have
    /// different values.
    /// </summary>
    /// <param name="left">A value.</param>
    /// <param name="right">Another value</param>
    /// <returns>
    /// True if <paramref name="left"/> has a different value than <paramref name="right"/>; otherwise, false.
    /// </returns>
    public static bool operator !=([CanBeNull] UAFieldMetaDataBrowseNode left, [CanBeNull] UAFieldMetaDataBrowseNode right)
    {
        return !Equals(left, right);
    }

    #endregion


    #region Public properties
    /// <summary>
    /// Gets or sets DataSetMetaData.
    /// </summary>
    [CanBeNull]
    public UADataSetMetaData DataSetMetaData { get; set; }

    /// <summary>
    /// Gets or sets DataSetWriterElement.
    /// </summary>
    [CanBeNull]
    public UADataSetWriterElement DataSetWriterElement { get; set; }

    /// <summary>
    /// Gets or sets DataSetWriterDescriptor.
    /// </summary>
    [CanBeNull]
    public UADataSetWriterDescriptor DataSetWriterDescriptor { get; set; }

    /// <summary>
    /// Gets FieldIndex.
    /// </summary>
    public int? FieldIndex { get; }

    /// <summary>
    /// Gets or sets GroupDataSetWriterElements.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    public IReadOnlyList<UADataSetWriterElement> GroupDataSetWriterElements
    {
        // The stored list is returned as it is. The setter checks only for null items and keeps
        // the caller's reference.
        get => _groupDataSetWriterElements;
        set => _groupDataSetWriterElements = Always.PassThroughNullOrAllNonNull(value, nameof(value));
    }

    /// <summary>
    /// Gets or sets PublishedDataSetElement.
    /// </summary>
    [CanBeNull]
    public UAPublishedDataSetElement PublishedDataSetElement { get; set; }

    /// <summary>
    /// Gets or sets PublishedDataSetName.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string PublishedDataSetName
    {
        get => _publishedDataSetName;
        set => _publishedDataSetName = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Gets or sets PublishedDataSetSourceElement.
    /// </summary>
    [CanBeNull]
    public UAPublishedDataSetSourceElement PublishedDataSetSourceElement { get; set; }

    /// <summary>
    /// Gets or sets PubSubConfigurationElement.
    /// </summary>
    [CanBeNull]
    public UAPubSubConfigurationElement PubSubConfigurationElement { get; set; }

    /// <summary>
    /// Gets or sets PubSubConnectionDescriptor.
    /// </summary>
    [CanBeNull]
    public UAPubSubConnectionDescriptor PubSubConnectionDescriptor { get; set; }

    /// <summary>
    /// Gets or sets PubSubConnectionElement.
    /// </summary>
    [CanBeNull]
    public UAPubSubConnectionElement PubSubConnectionElement { get; set; }

    /// <summary>
    /// Gets or sets PubSubResolverDescriptor.
    /// </summary>
    [CanBeNull]
    public UAPubSubResolverDescriptor PubSubResolverDescriptor { get; set; }

    /// <summary>
    /// Gets or sets WriterGroupElement.
    /// </summary>
    [CanBeNull]
    public UAWriterGroupElement WriterGroupElement { get; set; }

    /// <summary>
    /// Gets or sets WriterGroupDescriptor.
    /// </summary>
    [CanBeNull]
    public UAWriterGroupDescriptor WriterGroupDescriptor { get; set; }

    #endregion


    #region Overridden object methods

    /// <summary>
    /// Creates a copy.
    /// </summary>
    /// <returns>A copy.</returns>
    public override object Clone()
    {
        // The result is built by the copy constructor, so it carries FieldIndex, the wrapped
        // meta-data and the settable properties.
        return DeepClone();
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>True if <paramref name="obj"/> is a FieldMetaDataBrowseNode and has the same value as this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so a derived node never equals a base node even when
        // all of their fields match.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAFieldMetaDataBrowseNode) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer hash code.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash uses only the wrapped value. Nodes that differ only in context properties hash
        // the same, which is consistent with Equals but causes collisions.
        return base.GetHashCode();
    }

    #endregion


    #region Public properties for subscribing

    /// <summary>
    /// Gets the arguments for subscribing to the dataset.
    /// </summary>
    public UASubscribeDataSetArguments SubscribeDataSetArguments
    {
        // Each read builds fresh descriptors. The optional descriptors are copied before their
        // custom properties are narrowed, so the node's own descriptors are never modified here.
        get
        {
            // local variable that may be changed within the following code.
            var resolverDescriptor = new UAPubSubResolverDescriptor();
            // defaults
            if (PubSubResolverDescriptor is not null)
            {
                // When a resolver descriptor is set, this shares the instance rather than copying
                // it. The same object goes into both the subscription descriptor and the returned
                // arguments.
                resolverDescriptor = PubSubResolverDescriptor;
            }

            // local variable that may be changed within the following code.
            var dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor
            {
                DataSetMetaData = DataSetMetaData is null ? null : new UADataSetMetaData(DataSetMetaData),
                PublishedDataSetName = PublishedDataSetName,
                ResolverDescriptor = resolverDescriptor,
            };
            // defaults
            if (DataSetWriterDescriptor is not null)
            {
                // Only properties scoped to the subscriber level are kept. Properties meant for
                // other levels do not reach the subscription filter.
                dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor = new UADataSetWriterDescriptor(DataSetWriterDescriptor);
                dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.CustomPropertyValueDictionary =
                    dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.CustomPropertyValueDictionary.RestrictScope(UAPropertyScope.SubscriberLevel);
            }
            // The writer group descriptor is copied and narrowed the same way as the dataset
            // writer descriptor.
            if (WriterGroupDescriptor is not null)
            {
                dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor = new UAWriterGroupDescriptor(WriterGroupDescriptor);
                dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.CustomPropertyValueDictionary =
                    dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.CustomPropertyValueDictionary.RestrictScope(UAPropertyScope.SubscriberLevel);
            }
            // If this is null, the connection descriptor keeps whatever default the subscription
            // descriptor created. Its transport profile is still read below.
            if (PubSubConnectionDescriptor is not null)
            {
                dataSetSubscriptionDescriptor.ConnectionDescriptor = new UAPubSubConnectionDescriptor(PubSubConnectionDescriptor);
                dataSetSubscriptionDescriptor.ConnectionDescriptor.CustomPropertyValueDictionary =
                    dataSetSubscriptionDescriptor.ConnectionDescriptor.CustomPropertyValueDictionary.RestrictScope(UAPropertyScope.SubscriberLevel);
            }

            // values of given elements overrides the defaults
            UADataSetSubscriptionDescriptor.UpdateFromElements(
                dataSetSubscriptionDescriptor,
                PubSubConnectionElement);

            // This runs after the connection element has been applied, so the transport profile
            // read here reflects that element. The publisher endpoint is passed only for the
            // PublisherEndpoint resolver kind. 250 and 1.05 are passed through as given.
            UASubscriberCommunicationParameters.UpdateFromElements(
                dataSetSubscriptionDescriptor.CommunicationParameters,
                resolverDescriptor.ResolverKind == UAPubSubResolverKind.PublisherEndpoint ? resolverDescriptor.PublisherEndpointDescriptor : null,
                dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString,
                dataSetSubscriptionDescriptor.DataSetMetaData,
                PubSubConfigurationElement,
                WriterGroupElement,
                DataSetWriterElement,
                250,
                1.05);

            // values of given elements overrides the defaults
            UASubscribeDataSetFilter.UpdateFromPublishedDataSetSourceElement(
                dataSetSubscriptionDescriptor.Filter,
                PublishedDataSetSourceElement);

            // values of given elements overrides the defaults
            UASubscribeDataSetFilter.UpdateFromElements(
                dataSetSubscriptionDescriptor.Filter,
                dataSetSubscriptionDescriptor.ConnectionDescriptor.EffectiveTransportProfileUriString,
                WriterGroupElement,
                DataSetWriterElement,
                GroupDataSetWriterElements,
                dataSetSubscriptionDescriptor.DataSetMetaData,
                true);

            // result
            return new UASubscribeDataSetArguments(resolverDescriptor, dataSetSubscriptionDescriptor);
        }
    }

    #endregion


    #region Public properties for derived classes

    /// <summary>
    /// Gets the dataset field descriptor.
    /// </summary>
    public UADataSetFieldDescriptor DataSetFieldDescriptor => new UADataSetFieldDescriptor(Wrapped);

    #endregion


    #region Private methods

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAFieldMetaDataBrowseNode"/> object have the
    /// same value.
    /// </summary>
    /// <param name="other">The object to compare to this instance.</param>
    /// <returns>True if the value of <paramref name="other"/> is the same as this instance; otherwise, false.</returns>
    protected bool Equals([NotNull] UAFieldMetaDataBrowseNode other)
    {
        // This throws for null. The public Equals(object) has already screened out null and other
        // types before calling here.
        Always.RequiresNotNull(other, nameof(other));
        // Group writer elements are compared as ordered sequences, so the same items in a
        // different order are unequal. PublishedDataSetName uses ordinal string equality.
        return base.Equals(other) &&
            Equals(DataSetMetaData, other.DataSetMetaData) &&
            Equals(DataSetWriterDescriptor, other.DataSetWriterDescriptor) &&
            Equals(DataSetWriterElement, other.DataSetWriterElement) &&
            other.FieldIndex == FieldIndex &&
            EnumerableUtilities.SequenceEqual(GroupDataSetWriterElements, other.GroupDataSetWriterElements) &&
            Equals(PubSubConfigurationElement, other.PubSubConfigurationElement) &&
            Equals(PubSubConnectionDescriptor, other.PubSubConnectionDescriptor) &&
            Equals(PubSubConnectionElement, other.PubSubConnectionElement) &&
            Equals(PubSubResolverDescriptor, other.PubSubResolverDescriptor) &&
            Equals(PublishedDataSetElement, other.PublishedDataSetElement) &&
            PublishedDataSetName == other.PublishedDataSetName &&
            Equals(PublishedDataSetSourceElement, other.PublishedDataSetSourceElement) &&
            Equals(WriterGroupDescriptor, other.WriterGroupDescriptor) &&
            Equals(WriterGroupElement, other.WriterGroupElement);
    }

    /// <summary>
    /// This is private and non-virtual, so derived classes that need their own state copied must
    /// override Clone themselves.
    /// </summary>
    [NotNull]
    private UAFieldMetaDataBrowseNode DeepClone()
    {
        return new UAFieldMetaDataBrowseNode(this);
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The property setter rejects null and the field starts as an empty string, so this
        // assertion should never fire.
        Debug.Assert(PublishedDataSetName is not null);
    }

    #endregion
}
