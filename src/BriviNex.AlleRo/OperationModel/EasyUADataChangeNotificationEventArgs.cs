using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.OperationModel
{

// EasyUADataChangeNotificationEventArgs

/// <summary>
/// Provides data for the <see cref="IEasyUAClient.DataChangeNotification"/> event.
/// </summary>
[Description("Provides data for the EasyUAClient.DataChangeNotification event.")]
[Designable]
[DisplayName("AlleRo Data Change Notification Event Arguments")]
[System.Runtime.InteropServices.Guid("5C9CCACB-A2CF-45FE-BD50-D7F9620868A1")]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUADataChangeNotificationEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._EasyUADataChangeNotificationEventArgs))]
[CLSCompliant(true)]
[System.Serializable]
public class EasyUADataChangeNotificationEventArgs: EasyUAMonitoredItemChangedEventArgs, ComTypes._EasyUADataChangeNotificationEventArgs
{
    // AttributeData, AttributeData

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAAttributeData _attributeData;

    // Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    [ThrowsNothing]
    public EasyUADataChangeNotificationEventArgs()
    : this(DefaultArguments)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="eventArgs">The object from which to copy the data.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public EasyUADataChangeNotificationEventArgs([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
    : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        // The attribute data is copied rather than shared, so changing the clone's data cannot
        // affect the source; a null source value stays null.
        AttributeData = (eventArgs.AttributeData == null) ? null : new UAAttributeData(eventArgs.AttributeData);
    }

    /// <summary>
    /// Constructor with basic arguments.
    /// </summary>
    /// <param name="arguments">Holds arguments that were used to subscribe to a monitored item.</param>
    [ThrowsNothing]
    public EasyUADataChangeNotificationEventArgs([NotNull] EasyUAMonitoredItemArguments arguments)
    : base(Always.PassThroughNonNull(arguments, nameof(arguments)))
    {
        // Nothing else
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/>.</param>
    /// <param name="context">The <see cref="StreamingContext"/> .</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected EasyUADataChangeNotificationEventArgs
    (
        [NotNull] SerializationInfo info,
        StreamingContext context)
    : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Reads back the entry written under the same name by GetObjectData; renaming the property
        // changes the key and breaks reading of existing streams.
        AttributeData = info.GetObject<UAAttributeData>(nameof(AttributeData));
    }

    // Comparison and hashing

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified value.
    /// </summary>
    /// <param name="left">The first structure to compare.</param>
    /// <param name="right">The second structure to compare.</param>
    /// <returns>True, if the instances are equal, false otherwise.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] EasyUADataChangeNotificationEventArgs left, [CanBeNull] EasyUADataChangeNotificationEventArgs right)
    {
        // Resolves to the static object.Equals, which handles nulls on either side before calling
        // the virtual Equals, so comparing two nulls gives true and one null gives false.
        return (Equals(left, right));
    }

    /// <summary>
    /// Returns a value indicating whether this instance is not equal to a specified value.
    /// </summary>
    /// <param name="left">The first structure to compare.</param>
    /// <param name="right">The second structure to compare.</param>
    /// <returns>True, if the instances are not equal, false otherwise.</returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] EasyUADataChangeNotificationEventArgs left,
        [CanBeNull] EasyUADataChangeNotificationEventArgs right)
    {
        return (!Equals(left, right));
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    /// <returns>True, if the instances are equal, false otherwise.</returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        // ReSharper disable once PossibleUnintendedReferenceComparison
        if (ReferenceEquals(this, obj)) return true;
        // Exact runtime type match keeps equality symmetric: a derived instance never equals a
        // base instance even if their shared fields match.
        if (obj.GetType() != GetType()) return false;
        return Equals((EasyUADataChangeNotificationEventArgs) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>Integer hash code value.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // Combines the base hash with the attribute data hash, using zero when the data is
            // null; unchecked lets the multiplication by 397 wrap instead of throwing on overflow.
            return (base.GetHashCode() * 397) ^ (_attributeData?.GetHashCode() ?? 0);
        }
    }

    // Conversion

    /// <summary>
    /// Converts the event arguments to an attribute data result.
    /// </summary>
    /// <param name="eventArgs">The event arguments to convert.</param>
    /// <returns>The attribute data result, or null if the event arguments are null.</returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static explicit operator UAAttributeDataResult([CanBeNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        return ToUAAttributeDataResult(eventArgs);
    }

    /// <summary>
    /// Converts the event arguments to an attribute data result.
    /// </summary>
    /// <param name="eventArgs">The event arguments to convert.</param>
    /// <returns>The attribute data result, or null if the event arguments are null.</returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static UAAttributeDataResult ToUAAttributeDataResult([CanBeNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        if (eventArgs is null)
            return null;

        // An error takes precedence: when an exception is present the result carries only that
        // exception and ignores any attribute data.
        System.Exception exception = eventArgs.Exception;
        if (exception != null)
            return new UAAttributeDataResult(eventArgs.Arguments.State, exception);
        // Without an exception the result carries the attribute data, which may be null (as in the
        // arguments a live view holds for an item before its first notification); the constructor
        // that also takes the (null) exception accepts null data.
        return new UAAttributeDataResult(eventArgs.Arguments.State, null, eventArgs.AttributeData);
    }

    // Conversion to string

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        // The attribute data is appended after the base text only when present, so a notification
        // without data prints just the base part.
        string s = base.ToString();
        if (AttributeData != null)
            s += "; " + AttributeData;
        return s;
    }

    // Implementation of ICloneable

    /// <summary>
    ///     Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    ///     A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Returns an independent copy built by the copy constructor, so the attribute data is not
        // shared with this instance.
        return DeepClone();
    }

    // Implementation of ISerializable

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before calling the base so that a null info fails here with the argument name of
        // this method.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // The value may be null; the serialization constructor reads it back under this same name.
        info.AddValue(nameof(AttributeData), AttributeData);
    }

    // Explicit implementation of the COM interface

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyUADataChangeNotificationEventArgs.DisplayString
    {
        [ThrowsNothing]
        get { return ToString(); }
    }

    // Exposes the runtime type to COM callers, which cannot reach the inherited GetType through
    // the default interface.
    Type ComTypes._EasyUADataChangeNotificationEventArgs.GetType()
    {
        return GetType();
    }

    // Private methods

    /// <summary>
    /// Returns a deep copy of this instance.
    /// </summary>
    [ThrowsNothing]
    [NotNull]
    private EasyUADataChangeNotificationEventArgs DeepClone()
    {
        return new EasyUADataChangeNotificationEventArgs(this);
    }

    // Protected methods

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] EasyUADataChangeNotificationEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Both the base state and the attribute data must match; two null attribute data values
        // count as equal.
        return (base.Equals(other)
            && Equals(_attributeData, other._attributeData)
            );
    }

    /// <summary>
    /// Reads the specific data of this instance from the specified <see cref="System.Xml.XmlReader"/>.
    /// </summary>
    /// <param name="reader">Xml reader.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(System.Xml.XmlException))]
    protected override void ReadXmlElement([NotNull] System.Xml.XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
        // The base part is read first and this element follows it, matching the order in which
        // WriteXmlElement writes them; when the element is absent the attribute data becomes null.
        AttributeData = reader.DeserializeIfPresent<UAAttributeData>(nameof(AttributeData), XmlNs);
    }

    /// <summary>
    /// Fills in the specified <see cref="System.Xml.XmlWriter"/> with the specific data from this instance.
    /// </summary>
    /// <param name="writer">Xml writer.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement([NotNull] System.Xml.XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        // Writes nothing when the attribute data is null, which reading turns back into null.
        writer.SerializeIfNotNull(nameof(AttributeData), XmlNs, AttributeData);
    }

    // Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get { return this.DataContractStaticNamespace(); }
    }

    /// <summary>
    /// Resets the value of Arguments to its default.
    /// </summary>
    [ThrowsNothing]
    protected void ResetArguments()
    {
        // Used by designers to restore the default subscription arguments.
        Arguments = DefaultArguments;
    }

    /// <summary>
    /// Returns true if the value of the Arguments property should be serialized, false otherwise.
    /// </summary>
    [ThrowsNothing]
    protected bool ShouldSerializeArguments()
    {
        // Comparison uses the overloaded inequality of the arguments type, so an equal but
        // distinct instance still counts as the default.
        return Arguments != DefaultArguments;
    }

    // Properties

    /// <summary>
    /// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
    [DisplayName("Arguments")]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [PropertyBehavior(true)]
    public new EasyUAMonitoredItemArguments Arguments
    {
        [ThrowsNothing, Pure]
        get { return base.Arguments; }
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected here, so Arguments can never be set to null through this property.
            Always.RequiresNotNull(value, nameof(value));

            base.Arguments = value;
        }
    }

    /// <summary>
    /// Attribute data: the value of an attribute, together with status code and timestamps.
    /// </summary>
    [DefaultValue(null)]
    [Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
    [DisplayName("Attribute Data")]
    [PropertyBehavior(true)]
    [ValidValue(null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(UAAttributeData))]
    public UAAttributeData AttributeData
    {
        [ThrowsNothing, Pure]
        get { return _attributeData; }
        [Throws(typeof(ArgumentException))]
        set
        {
            // Validation runs before the field is assigned, so an invalid value leaves the
            // previous data in place.
            ValidateAttributeData(value);

            _attributeData = value;
        }
    }

    // StatusInfo property

    /// <summary>
    /// Status information corresponding to the contents of the event arguments.
    /// </summary>
    [Description("Status information corresponding to the contents of the event arguments.")]
    [DisplayName("Status Info")]
    [DefaultValue(StatusInfo.None)]
    [System.Xml.Serialization.XmlIgnore] // Prevents freezing during serialization.
    public virtual StatusInfo StatusInfo
    {
        [ThrowsNothing][Pure]
        get
        {
            // When the notification reports an error, the status is Error; when it carries no data,
            // the status is None rather than taken from a status code.
            if (Exception != null)
                return StatusInfo.Error;
            if (AttributeData == null)
                return StatusInfo.None;
            // Otherwise the status comes from the status code of the attribute data.
            return AttributeData.StatusCode.StatusInfo;
        }
    }
}

}
