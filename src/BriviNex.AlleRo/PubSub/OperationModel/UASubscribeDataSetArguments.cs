using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel;

/// <summary>
/// Holds all arguments needed to subscribe to a dataset in OPC UA PubSub.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UASubscribeDataSetArguments))]
[ComVisible(true)]
[Description("Holds all arguments needed to subscribe to a dataset in OPC UA PubSub.")]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designer("BriviNex.EasyOpc.UA.Forms.Design.UASubscribeDataSetArgumentsDesigner, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[DisplayName("OPC-UA Subscribe Data Set Arguments")]
[Guid("7A871DF3-1FE1-4D5F-BC84-961182C37347")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValueControl("BriviNex.BaseLib.Forms.Common.UniversalValueControl, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    Export = true,
    PageId = 0)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorPhysicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    ElementPath = nameof(DataSetSubscriptionDescriptor),
    Export = true,
    PageId = 200)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscriberCommunicationParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    ElementPath = nameof(DataSetSubscriptionDescriptor) + "." + nameof(UADataSetSubscriptionDescriptor.CommunicationParameters),
    Export = true,
    PageId = 210)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorLogicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    ElementPath = nameof(DataSetSubscriptionDescriptor),
    Export = true,
    PageId = 220)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UADataSetSubscriptionDescriptorAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    ElementPath = nameof(DataSetSubscriptionDescriptor),
    Export = true,
    PageId = 900)]
public class UASubscribeDataSetArguments : OperationArguments, ComTypes._UASubscribeDataSetArguments
{
    #region Private and Internal Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UADataSetSubscriptionDescriptor _dataSetSubscriptionDescriptor;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    public UASubscribeDataSetArguments()
        : this(UADataSetSubscriptionDescriptor.Null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="state">
    /// The arbitrary object state, to be returned to the callback from the operation is
    /// asynchronous.
    /// </param>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <param name="filter">The filter.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connectionDescriptor"/> or <paramref name="filter"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [CanBeNull] object state,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
        [NotNull] UASubscribeDataSetFilter filter)
        : this(
            state,
            UAPubSubResolverDescriptor.Null,
            Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            Always.PassThroughNonNull(filter, nameof(filter)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="state">
    /// The arbitrary object state, to be returned to the callback from the operation is
    /// asynchronous.
    /// </param>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <param name="filter">The filter.</param>
    /// <param name="dataSetMetaData">The dataset meta-data of the expected dataset.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connectionDescriptor"/>, <paramref name="filter"/> or <paramref name="dataSetMetaData"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [CanBeNull] object state,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
        [NotNull] UASubscribeDataSetFilter filter,
        [NotNull] Configuration.UADataSetMetaData dataSetMetaData)
        : this(state, new UADataSetSubscriptionDescriptor(
            Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            Always.PassThroughNonNull(filter, nameof(filter)),
            Always.PassThroughNonNull(dataSetMetaData, nameof(dataSetMetaData))))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="state">
    /// The arbitrary object state, to be returned to the callback from the operation is
    /// asynchronous.
    /// </param>
    /// <param name="resolverDescriptor">The resolver descriptor.</param>
    /// <param name="publishedDataSetName">Name of the published dataset.</param>
    /// <exception cref="ArgumentNullException"><paramref name="resolverDescriptor"/> or <paramref name="publishedDataSetName"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [CanBeNull] object state,
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor,
        [NotNull] string publishedDataSetName)
        : this(
            state,
            new UADataSetSubscriptionDescriptor(Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)))
            {
                // The resolver is set after the descriptor is built from the name. Its null check
                // runs here, after the name has already been checked in the constructor argument.
                ResolverDescriptor =
                    Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor))
            })
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="state">
    /// The arbitrary object state, to be returned to the callback from the operation is
    /// asynchronous.
    /// </param>
    /// <param name="resolverDescriptor">The resolver descriptor.</param>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <param name="filter">The filter.</param>
    /// <exception cref="ArgumentNullException"><paramref name="resolverDescriptor"/>, <paramref name="connectionDescriptor"/> or <paramref name="filter"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [CanBeNull] object state,
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
        [NotNull] UASubscribeDataSetFilter filter)
        : this(state, new UADataSetSubscriptionDescriptor(
            Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            Always.PassThroughNonNull(filter, nameof(filter)))
        { ResolverDescriptor = Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)) })
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="state">
    /// The arbitrary object state, to be returned to the callback from the operation is
    /// asynchronous.
    /// </param>
    /// <param name="dataSetSubscriptionDescriptor">The Dataset Subscription Descriptor.</param>
    /// <exception cref="ArgumentNullException"><paramref name="dataSetSubscriptionDescriptor"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [CanBeNull] object state,
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        : base(state)
    {
        Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

        // The descriptor is kept by reference, not copied. Changes made later through the caller's
        // object show up here, and in equality and hashing.
        _dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connectionDescriptor"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments([NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
        : this(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            UASubscribeDataSetFilter.Default)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <param name="filter">The filter.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connectionDescriptor"/> or <paramref name="filter"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments(
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
        [NotNull] UASubscribeDataSetFilter filter)
        : this(
            UAPubSubResolverDescriptor.Null,
            Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
            Always.PassThroughNonNull(filter, nameof(filter)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="resolverDescriptor">The resolver descriptor.</param>
    /// <param name="publishedDataSetName">Name of the published dataset.</param>
    /// <exception cref="ArgumentNullException"><paramref name="resolverDescriptor"/> or <paramref name="publishedDataSetName"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments([NotNull] UAPubSubResolverDescriptor resolverDescriptor,
        [NotNull] string publishedDataSetName)
    {
        Always.RequiresNotNull(resolverDescriptor, nameof(resolverDescriptor));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        // Stores the caller's resolver descriptor object itself on a new descriptor built from the
        // name. Null checks above come first so a null argument fails with the right parameter
        // name, not inside the descriptor constructor.
        _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(publishedDataSetName)
        { ResolverDescriptor = resolverDescriptor };
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="resolverDescriptor">The resolver descriptor.</param>
    /// <param name="connectionDescriptor">The connection descriptor.</param>
    /// <param name="filter">The filter.</param>
    public UASubscribeDataSetArguments([NotNull] UAPubSubResolverDescriptor resolverDescriptor,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
    {
        Always.RequiresNotNull(resolverDescriptor, nameof(resolverDescriptor));
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));
        Always.RequiresNotNull(filter, nameof(filter));

        // Builds a physical descriptor from connection and filter, then attaches the resolver. All
        // three arguments were checked above, so the descriptor never receives null.
        _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(connectionDescriptor, filter)
        { ResolverDescriptor = resolverDescriptor };
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="dataSetSubscriptionDescriptor">The Dataset Subscription Descriptor.</param>
    /// <exception cref="ArgumentNullException"><paramref name="dataSetSubscriptionDescriptor"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
    {
        Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

        // Same as the state-taking overload but without a state argument; the descriptor object is
        // shared with the caller, not copied.
        _dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscribeDataSetArguments"/> class.
    /// </summary>
    /// <param name="subscribeDataSetArguments">The object to initialize the new instance from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="subscribeDataSetArguments"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    public UASubscribeDataSetArguments([NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        : base(Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)))
    {
        // The copy constructor makes a new descriptor from the source's descriptor, so the copy
        // and the source do not share that object. The base part is copied through the base copy
        // constructor.
        _dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(subscribeDataSetArguments.
            DataSetSubscriptionDescriptor);
    }

    #endregion

    #region Public Class Properties

    /// <summary>
    /// Gets the default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UASubscribeDataSetArguments Default
    {
        // Returns a new instance on every read, so callers may change it without affecting other
        // callers. Two reads compare equal with == but are never the same reference.
        get { return new UASubscribeDataSetArguments(); }
    }

    #endregion

    #region Operator Overloading

    /// <summary>
    /// Determines whether two object instances are equal.
    /// </summary>
    /// <param name="left">The first object that should be compared.</param>
    /// <param name="right">The second object that should be compared.</param>
    /// <returns>
    /// <see langword="true"/> if the specified object instances are equal; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator ==([CanBeNull] UASubscribeDataSetArguments left,
        [CanBeNull] UASubscribeDataSetArguments right)
    {
        // Uses object.Equals, which handles null on either side before the overridden Equals runs.
        // So two nulls are equal and a null never equals an instance.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two object instances are not equal.
    /// </summary>
    /// <param name="left">The first object that should be compared.</param>
    /// <param name="right">The second object that should be compared.</param>
    /// <returns>
    /// <see langword="true "/> if specified object instances are not equal; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator !=([CanBeNull] UASubscribeDataSetArguments left,
        [CanBeNull] UASubscribeDataSetArguments right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Instance Properties

    /// <summary>
    /// Gets or sets the Dataset Subscription Descriptor.
    /// </summary>
    /// <value>
    /// The Dataset Subscription Descriptor.
    /// </value>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    [Category("General")]
    [Description("Describes the dataset to be subscribed to, in physical or logical terms.")]
    [DisplayName("Dataset Subscription Descriptor")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
    {
        get { return _dataSetSubscriptionDescriptor; }
        // Rejects null so the field stays non-null, which GetHashCode, Equals and ToString rely
        // on.
        set { _dataSetSubscriptionDescriptor = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Gets or sets the resolver descriptor of the <see cref="DataSetSubscriptionDescriptor"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.Xml.Serialization.XmlIgnore]
    public UAPubSubResolverDescriptor ResolverDescriptor
    {
        get { return _dataSetSubscriptionDescriptor.ResolverDescriptor; }
        set { _dataSetSubscriptionDescriptor.ResolverDescriptor = value; }
    }

    #endregion

    #region Overridden Methods

    /// <summary>Determines whether the specified <see cref="System.Object" />, is equal to this instance.</summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Exact type match is required, so a derived instance never equals a base instance even
        // with equal data. This keeps Equals symmetric.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UASubscribeDataSetArguments) obj);
    }

    /// <summary>Returns a hash code for this instance.</summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the base hash with the descriptor hash; unchecked lets the multiply by 397
            // wrap on overflow instead of throwing. Equal instances give equal hashes because
            // Equals compares the same two parts.
            return base.GetHashCode() * 397 ^ _dataSetSubscriptionDescriptor.GetHashCode();
        }
    }

    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // Display text comes only from the descriptor; state and other base data do not appear.
        return DataSetSubscriptionDescriptor.ToString();
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Explicit ComTypes._UASubscribeDataSetArguments Implementation

    // COM clients get the same text as ToString through this property.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UASubscribeDataSetArguments.DisplayString => ToString();

    #endregion

    #region Protected Instance Methods

    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The other instance.</param>
    /// <returns>
    /// <see langword="true"/> if the object instances are equal; otherwise, <see langword="false" />.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="other"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</exception>
    protected bool Equals([NotNull] UASubscribeDataSetArguments other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Compares the base state first, then the descriptor by value. The descriptor field is
        // never null, because every constructor and the setter reject null.
        return base.Equals(other) &&
               _dataSetSubscriptionDescriptor.Equals(other._dataSetSubscriptionDescriptor);
    }

    #endregion

    #region Private Instance Methods

    /// <summary>
    /// Makes a deep copy of this object.
    /// </summary>
    /// <returns>The clone.</returns>
    [NotNull]
    private UASubscribeDataSetArguments DeepClone()
    {
        return new UASubscribeDataSetArguments(this);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Checks the object invariants (or internal consistency); if any object invariant is not satisfied,
    /// an internal error is reported.
    /// </summary>
    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    private void ResetDataSetSubscriptionDescriptor()
    {
        // Called by designers to reset the property to the null descriptor. It goes through the
        // setter, so the non-null rule still holds.
        DataSetSubscriptionDescriptor = UADataSetSubscriptionDescriptor.Null;
    }

    private bool ShouldSerializeDataSetSubscriptionDescriptor()
    {
        // Serialize only when the descriptor differs from the null descriptor. This uses the
        // descriptor's != operator.
        return DataSetSubscriptionDescriptor != UADataSetSubscriptionDescriptor.Null;
    }

    #endregion

    #region Explicit _UASubscribeDataSetArguments Implementation

    // Exposes the runtime type to COM clients, which cannot call object.GetType directly.
    Type ComTypes._UASubscribeDataSetArguments.GetType()
    {
        return GetType();
    }

    #endregion
}
