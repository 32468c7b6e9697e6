/*
 * Carries the settings for subscribing to a single field of an OPC UA PubSub dataset: the
 * dataset-level settings inherited from UASubscribeDataSetArguments, plus a field callback and a
 * field descriptor. Each constructor overload maps to a matching base constructor overload, then
 * checks and stores the two field-level values. Overloads without a state argument chain to the
 * ones that take it, passing null. Equality, hashing and cloning extend the base behavior with
 * these two values. The Reset/ShouldSerialize pairs tell designers and serializers whether each
 * value differs from its default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel;

/// <summary>Holds all arguments needed to subscribe to a dataset field in OPC UA PubSub, including a callback method.</summary>
/// <remarks>You only need to specify a non-default value for the arguments for which you wish
/// to override the default behavior.</remarks>
[Serializable, CLSCompliant(true)]
[ComVisible(false)]
[Description("Holds all arguments needed to subscribe to a dataset field in OPC UA PubSub, including a callback method.")]
[Designable]
[DisplayName("AlleRo Subscribe Data Set Field Arguments")]
[Guid("E83D3B5D-342D-40AA-BB40-CFBEACF2CE20")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUASubscribeDataSetFieldArguments: UASubscribeDataSetArguments
{
    // Note: Try to keep the properties ordered in the same way as the arguments of the related constructors.

    #region Private Constants

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly EasyUADataSetFieldMessageEventHandler DefaultCallback = (_, _) => { };

    #endregion Private Constants

    #region Private Fields

    /// <summary>
    /// Backing field for Callback, meant never to be null, as the NotNull attributes and
    /// ObjectInvariant state; it starts as the shared DefaultCallback unless a constructor supplies
    /// a handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUADataSetFieldMessageEventHandler _callback;

    /// <summary>
    /// Backing field for DataSetFieldDescriptor, meant never to be null; it starts as
    /// UADataSetFieldDescriptor.Null, the value that ResetDataSetFieldDescriptor also restores.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UADataSetFieldDescriptor _dataSetFieldDescriptor;

    #endregion Private Fields

    #region Construction

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments()
    {
        // Use the shared no-op handler instead of null, so the callback can always be invoked.
        // ShouldSerializeCallback recognizes this exact instance as the default.
        _callback = DefaultCallback;
        // Use the descriptor's Null member as the "no field chosen" default;
        // ShouldSerializeDataSetFieldDescriptor then reports false for it as long as its IsNull is
        // true.
        _dataSetFieldDescriptor = UADataSetFieldDescriptor.Null;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(subscribeDataSetArguments.PassThroughNonNull(nameof(subscribeDataSetArguments)))
    {
        // The base initializer's argument expressions run before this body, so
        // subscribeDataSetArguments is checked first. If both it and callback are null, the error
        // names subscribeDataSetArguments.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        // Stored by reference; the handler is not copied or wrapped.
        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [CanBeNull] object state,
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(state, dataSetSubscriptionDescriptor.PassThroughNonNull(nameof(dataSetSubscriptionDescriptor)))
    {
        // Checked only after the base constructor has consumed state and
        // dataSetSubscriptionDescriptor; state may be null by design.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [CanBeNull] object state,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter,
        [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(state, connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)))
    {
        // Same pattern as the other overloads: the base initializer first checks
        // connectionDescriptor and then filter, and only afterwards are callback and
        // dataSetFieldDescriptor checked here.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [CanBeNull] object state,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetMetaData dataSetMetaData,
        [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(state, connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)), dataSetMetaData.PassThroughNonNull(nameof(dataSetMetaData)))
    {
        // Four values go to the base (state, connection, filter, metadata); this class adds only
        // the callback and field descriptor checks.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [CanBeNull] object state,
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] string publishedDataSetName, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(state, resolverDescriptor.PassThroughNonNull(nameof(resolverDescriptor)), publishedDataSetName.PassThroughNonNull(nameof(publishedDataSetName)))
    {
        // publishedDataSetName goes through PassThroughNonNull, which guards against null only; an
        // empty name is not examined here and goes to the base as is.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [CanBeNull] object state,
        [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
        [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : base(state, resolverDescriptor.PassThroughNonNull(nameof(resolverDescriptor)), connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)))
    {
        // Resolver, connection and filter are all passed to the same base overload; this body
        // repeats the checks of the other full-argument constructors.
        callback.RequiresNotNull(nameof(callback));
        dataSetFieldDescriptor.RequiresNotNull(nameof(dataSetFieldDescriptor));

        _callback = callback;
        _dataSetFieldDescriptor = dataSetFieldDescriptor;
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback,
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : this(callback.PassThroughNonNull(nameof(callback)), null, dataSetSubscriptionDescriptor.PassThroughNonNull(nameof(dataSetSubscriptionDescriptor)), dataSetFieldDescriptor.PassThroughNonNull(nameof(dataSetFieldDescriptor)))
    {
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : this(callback.PassThroughNonNull(nameof(callback)), (object)null, connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)), dataSetFieldDescriptor.PassThroughNonNull(nameof(dataSetFieldDescriptor)))
    {
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback,
        [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetMetaData dataSetMetaData, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : this(callback.PassThroughNonNull(nameof(callback)), null, connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)), dataSetMetaData.PassThroughNonNull(nameof(dataSetMetaData)), dataSetFieldDescriptor.PassThroughNonNull(nameof(dataSetFieldDescriptor)))
    {
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] string publishedDataSetName, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : this(callback.PassThroughNonNull(nameof(callback)), null, resolverDescriptor.PassThroughNonNull(nameof(resolverDescriptor)), publishedDataSetName.PassThroughNonNull(nameof(publishedDataSetName)), dataSetFieldDescriptor.PassThroughNonNull(nameof(dataSetFieldDescriptor)))
    {
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class.</summary>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUADataSetFieldMessageEventHandler callback, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor)
        : this(callback.PassThroughNonNull(nameof(callback)), null, resolverDescriptor.PassThroughNonNull(nameof(resolverDescriptor)), connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)), filter.PassThroughNonNull(nameof(filter)), dataSetFieldDescriptor.PassThroughNonNull(nameof(dataSetFieldDescriptor)))
    {
    }

    /// <summary>Initializes a new instance of the <see cref="EasyUASubscribeDataSetFieldArguments"/> class
    /// as a copy of another instance.</summary>
    /// <param name="easyUASubscribeDataSetFieldArguments">The other instance to copy the properties from.</param>
    public EasyUASubscribeDataSetFieldArguments([NotNull] EasyUASubscribeDataSetFieldArguments easyUASubscribeDataSetFieldArguments)
        : base(easyUASubscribeDataSetFieldArguments.PassThroughNonNull(nameof(easyUASubscribeDataSetFieldArguments)))
    {
        // Reads through the public getters, which return the source's field values directly. Both
        // instances then share the same delegate and the same descriptor object.
        _callback = easyUASubscribeDataSetFieldArguments.Callback;
        // No null check is needed here, because the source instance is expected to hold a non-null
        // descriptor already.
        _dataSetFieldDescriptor = easyUASubscribeDataSetFieldArguments.DataSetFieldDescriptor;
    }

    #endregion Construction

    #region Public Class Properties

    /// <summary>Default value for this structure.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUASubscribeDataSetFieldArguments Default
    {
        // Builds a fresh instance on every read, so callers may change the result without
        // affecting any other user of Default.
        get { return new EasyUASubscribeDataSetFieldArguments(); }
    }

    #endregion Public Class Properties

    #region Public Class Methods

    /// <summary>Determines whether the two objects are equal.</summary>
    public static bool operator ==([CanBeNull] EasyUASubscribeDataSetFieldArguments left, [CanBeNull] EasyUASubscribeDataSetFieldArguments right)
    {
        // object.Equals returns true when both sides are null and false when exactly one is null.
        // Otherwise it calls the overridden Equals(object) on left.
        return object.Equals(left, right);
    }

    /// <summary>Determines whether the two objects are not equal.</summary>
    public static bool operator !=([CanBeNull] EasyUASubscribeDataSetFieldArguments left, [CanBeNull] EasyUASubscribeDataSetFieldArguments right)
    {
        // Defined as the exact negation of ==, so the two operators always agree.
        return !object.Equals(left, right);
    }

    #endregion Public Class Methods

    #region Public Instance Properties

    /// <summary>A method that will be called for every dataset message field received.</summary>
    [Description("A method that will be called for every dataset message field received.")]
    [DisplayName("Callback")]
    // ReSharper disable ArgumentsStyleOther
    [InvalidValue(null, typeof(ArgumentNullException))]
    [XmlIgnore]
    [NotNull]
    [PropertyBehavior(true)]
    // ReSharper restore ArgumentsStyleOther
    public EasyUADataSetFieldMessageEventHandler Callback
    {
        // Returns the stored delegate itself; invoking it runs whatever handler was last set, or
        // the no-op default.
        get { return _callback; }
        // XmlIgnore keeps the delegate out of XML serialization. The InvalidValue attribute
        // declares ArgumentNullException as the expected outcome of assigning null.
        set { _callback = value.PassThroughNonNull(nameof(value)); }
    }

    /// <summary>The descriptor for the dataset field.</summary>
    [Description("The descriptor for the dataset field.")]
    [DisplayName("DataSet Field Descriptor")]
    // ReSharper disable ArgumentsStyleOther
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    // ReSharper restore ArgumentsStyleOther
    public UADataSetFieldDescriptor DataSetFieldDescriptor
    {
        // Returns the stored descriptor reference, not a copy, so changes made through it show up
        // in this instance.
        get { return _dataSetFieldDescriptor; }
        // Unlike Callback, this property has no XmlIgnore, so it takes part in XML serialization.
        set { _dataSetFieldDescriptor = value.PassThroughNonNull(nameof(value)); }
    }

    #endregion Public Instance Properties

    #region Public Instance Methods

    /// <summary>Determines whether this instance and another specified object have the same value.</summary>
    public override bool Equals(object? obj)
    {
        // Checks null first, so any non-null instance compares unequal to null.
        if (obj == null)
            return false;
        // Same-reference shortcut: an instance equals itself without comparing fields.
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match through the pattern; any other type, including a plain
        // UASubscribeDataSetArguments, gives false.
        if (obj is not EasyUASubscribeDataSetFieldArguments other)
            return false;
        // Resolves to the private strongly typed overload below, not back to this override,
        // because that overload is the better match for this argument type.
        return Equals(other);
    }

    /// <summary>Returns the hash code for this instance.</summary>
    [SuppressMessage("ReSharper", "BaseObjectGetHashCodeCallInGetHashCode")]
    public override int GetHashCode()
    {
        // Callback is left out of the hash, so two instances that differ only in their handler
        // hash alike; that is still consistent with Equals. XOR with the base hash folds in the
        // field descriptor.
        return base.GetHashCode() ^ DataSetFieldDescriptor.GetHashCode();
    }

    #endregion Public Instance Methods

    #region Implementation of ICloneable

    /// <summary>Creates a new object that is a copy of the current instance.</summary>
    public override object Clone()
    {
        // Delegates to DeepClone so ICloneable and the copy constructor share a single copying
        // path.
        return DeepClone();
    }

    #endregion Implementation of ICloneable

    #region Private Methods

    /// <summary>
    /// Builds the copy through the copy constructor, so base properties are copied by the base copy
    /// constructor. Callback and DataSetFieldDescriptor end up as the same references as in this
    /// instance.
    /// </summary>
    [NotNull]
    private EasyUASubscribeDataSetFieldArguments DeepClone()
    {
        return new EasyUASubscribeDataSetFieldArguments(this);
    }

    /// <summary>
    /// Combines three checks that stop at the first mismatch: base equality, delegate equality
    /// through the static object.Equals, then the descriptor type's own == operator.
    /// </summary>
    private bool Equals([NotNull] EasyUASubscribeDataSetFieldArguments other)
    {
        // Delegate equality compares target and method. For example, two separately created
        // lambdas with the same body are typically unequal, while the shared DefaultCallback
        // always equals itself.
        return base.Equals(other) && Equals(Callback, other.Callback) && DataSetFieldDescriptor == other.DataSetFieldDescriptor;
    }

    /// <summary>
    /// Asserts the two non-null rules; Debug.Assert calls are compiled only when DEBUG is defined.
    /// UsedImplicitly tells the analyzer the method is reached without a direct call in code.
    /// </summary>
    [UsedImplicitly, SuppressMessage("ReSharper", "UnusedMember.Local")]
    private void ObjectInvariant()
    {
        // Callback must never be null; the default constructor and ResetCallback both use
        // DefaultCallback to satisfy this.
        Debug.Assert(Callback != null);
        // DataSetFieldDescriptor must never be null; its "empty" state is
        // UADataSetFieldDescriptor.Null, not a null reference.
        Debug.Assert(DataSetFieldDescriptor != null);
    }

    /// <summary>
    /// Follows the designer Reset convention: restores the shared no-op handler by writing the
    /// field directly, bypassing the setter's check.
    /// </summary>
    private void ResetCallback()
    {
        _callback = DefaultCallback;
    }

    /// <summary>
    /// Pairs with ResetCallback; a designer shows the property as changed only when this returns
    /// true.
    /// </summary>
    private bool ShouldSerializeCallback()
    {
        // Reference comparison: a different but equally empty handler still counts as non-default,
        // and only the shared DefaultCallback instance reports false.
        return !ReferenceEquals(_callback, DefaultCallback);
    }

    /// <summary>
    /// Restores the default descriptor through the property setter, so the setter's
    /// PassThroughNonNull call also runs on reset.
    /// </summary>
    private void ResetDataSetFieldDescriptor()
    {
        DataSetFieldDescriptor = UADataSetFieldDescriptor.Null;
    }

    /// <summary>
    /// Follows the ShouldSerialize convention used by designers and XmlSerializer to omit default
    /// values.
    /// </summary>
    private bool ShouldSerializeDataSetFieldDescriptor()
    {
        // Relies on the descriptor's IsNull rather than on reference identity, so any descriptor
        // whose IsNull is true is treated as default, not only the Null instance.
        return !DataSetFieldDescriptor.IsNull;
    }

    #endregion Private Methods
}
