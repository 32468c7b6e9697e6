namespace BriviNex.EasyOpc.UA;

#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.ComTypes;

#endregion

/// <summary>
/// Contains event notification information.
/// </summary>
[CLSCompliant(true)]
[Serializable]
[System.Runtime.InteropServices.Guid("907185B4-264D-4838-AC2E-F68E36B01845")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAEventData))]
[Description("Contains event notification information.")]
[DisplayName("OPC-UA Event Data")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[Instances(typeof(UAEventData))]
[Instances("BriviNex.EasyOpcFactory.UA.UAEventDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAEventData : Info, _UAEventData
{
    #region DebuggerDisplayString Property

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAEventData.DisplayString
    {
        [ThrowsNothing]
        get => ToString();
    }

    #endregion

    #region Public Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    [ThrowsNothing]
    public UAEventData()
        : this(new UAFieldResultDictionary())
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="eventData">
    /// An instance that will be used as a base for the new instance.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="eventData"/> is a <see langword="null"/> reference.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAEventData([NotNull] UAEventData eventData)
        : this(new UAFieldResultDictionary(Always.PassThroughNonNull(eventData, nameof(eventData)).FieldResults))
    {
    }

    /// <summary>
    /// Constructor taking initial values for properties.
    /// </summary>
    /// <param name="fieldResults">
    ///   <para>Results for each of the fields in the select clauses of the event filter.</para>
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para>At least one of the arguments is a <see langword="null"/> reference,
    ///    or <paramref name="fieldResults" /> contains one or more <see langword="null" /> elements.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAEventData([NotNull] [ElementsNotNull] UAFieldResultDictionary fieldResults)
    {
        // The dictionary is taken as given, not copied, so later changes by the caller show
        // through this instance; the copy constructor makes its own copy before reaching here.
        Always.RequiresAllNotNull(fieldResults, nameof(fieldResults));
        #region Property initializations
        // This is the only store for field values; the base event view reads from this instance
        // rather than keeping values of its own.
        _fieldResults = fieldResults;
        #endregion
    }

    #endregion

    #region Protected Constructors

    /// <summary>
    /// Constructor used for deserialization.
    /// </summary>
    /// <param name="info"><see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="info"/> is a <see langword="null"/> reference.</para>
    /// </exception>
    /// <exception cref="T:System.Runtime.Serialization.SerializationException">
    /// <para>The type of a member variable being deserialized does not match the type of the member variable being deserialized from.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAEventData([NotNull] SerializationInfo info, StreamingContext context)
        :
        base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        #region Property initializations from Serialization
        // The entry name must match the one written in GetObjectData, or deserialization of
        // previously written data fails.
        _fieldResults = info.GetObjectNotNull<UAFieldResultDictionary>(nameof(FieldResults));
        #endregion
    }

    #endregion

    #region Predefined Value Objects

    /// <summary>
    ///   <para>Gets an instance that represents an undefined value.</para>
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEventData Null
    {
        // Each read returns a fresh empty instance, so callers may change it without affecting
        // other users, and two reads are equal by value but never the same reference.
        [ThrowsNothing]
        get => new UAEventData();
    }

    #endregion

    #region Public Operators

    /// <summary>
    /// Determines whether two specified instances of <see cref="UAEventData" /> are equal.
    /// </summary>
    /// <returns>
    /// <para><see langword="true" /> if <paramref name="left"/> is the same instance as <paramref name="right"/> or if both are
    /// not <see langword="null" /> references and have the same value; <see langword="false" /> otherwise.</para>
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAEventData left, [CanBeNull] UAEventData right)
    {
        // Reference check first makes two nulls equal and skips the value comparison for the same
        // instance.
        if (ReferenceEquals(left, right)) return true;
        if (left is null) return false;
        if (right is null) return false;
        // Both sides are non-null here, so the protected Equals precondition holds.
        return left.Equals(right);
    }

    /// <summary>
    /// Determines whether two specified instances of <see cref="UAEventData" /> are not equal.
    /// </summary>
    /// <returns>
    /// <para><see langword="true" /> if <paramref name="left"/> not is the same instance as <paramref name="right"/> or
    /// if both are not <see langword="null" /> references and have a different value;
    /// <see langword="false" /> if <paramref name="left"/> is the same instance as <paramref name="right"/> or both are not
    /// <see langword="null" /> references and have the same value.</para>
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAEventData left, [CanBeNull] UAEventData right)
    {
        // Defined through == so the two operators can never disagree.
        return !(left == right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// <para>Gets the base event object.</para>
    /// </summary>
    [Description("Base event object.")]
    [DisplayName("Base Event")]
    [PropertyBehavior(soleValidValueIsDefault: true)]
    [ValidValues(typeof(UABaseEventObject))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [XmlIgnore]
    public UABaseEventObject BaseEvent
    {
        // Created lazily on first read and then cached; it is never included in serialization, so
        // after deserialization or cloning it is rebuilt around the new instance.
        [ThrowsNothing]
        get => _baseEventObject ?? (_baseEventObject = new UABaseEventObject(this));
    }

    /// <summary>
    /// <para>Gets or sets the results for each of the fields in the select clauses of the event filter.</para>
    /// </summary>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para>The specified array contains one or more <see langword="null" /> elements.</para>
    /// </exception>
    [Description("Results for each of the fields in the select clauses of the event filter.")]
    [DisplayName("Field Results")]
    [ElementsNotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(soleValidValueIsDefault: true)]
    [ValidValues(typeof(UAFieldResultDictionary))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAFieldResultDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public UAFieldResultDictionary FieldResults
    {
        // Never null: every constructor and the setter reject null, and ResetFieldResults empties
        // the dictionary instead of replacing it.
        [ThrowsNothing]
        get => _fieldResults;
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // A null dictionary or one with null elements is rejected before assignment, so the
            // previous dictionary stays in place on failure.
            Always.RequiresAllNotNull(value, nameof(value));
            // The given dictionary is stored by reference, as in the constructor.
            _fieldResults = value;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
    /// <see cref="T:BriviNex.EasyOpc.UA.UAEventData"/> instance.
    /// </summary>
    /// <param name="obj">
    /// <para>The <see cref="T:System.Object"/> to compare with the current <see cref="T:BriviNex.EasyOpc.UA.UAEventData"/> instance.</para>
    /// </param>
    /// <returns>
    /// <para><see langword="true" /> if the specified <see cref="T:System.Object"/> is a <see cref="T:BriviNex.EasyOpc.UA.UAEventData"/>,
    /// and the instances represent the same value; otherwise, <see langword="false" />.</para>
    /// </returns>
    /// <seealso href="T:System.Object"/>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // A null argument is handled here because the protected overload rejects null with an
        // exception.
        if (obj is null) return false;
        // Exact type match, so an instance of a derived type never equals a base instance even
        // when their field results match.
        if (GetType() != obj.GetType()) return false;
        var other = (UAEventData)obj;
        return Equals(other);
    }

    /// <summary>
    /// Gets the hash code of this value.
    /// </summary>
    /// <returns>
    /// <para>The hash code of this value.</para>
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Hashes the dictionary elements, so the hash changes whenever FieldResults is modified;
        // do not mutate an instance while it is a key in a hash-based collection.
        return FieldResults.HashCodeOfElements();
    }

    /// <summary>
    /// <para>Returns a string representation of this value.</para>
    /// </summary>
    /// <returns>
    /// <para>String representation of this value.</para>
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        // Reading BaseEvent here creates and caches the base event view as a side effect.
        return $"{BaseEvent} ({FieldResults.Count} fields)";
    }

    /// <summary>
    /// Sets a field value.
    /// </summary>
    /// <param name="attributeField">
    /// <para>Attribute as a combination of attribute identifier, index range and data encoding name.</para>
    /// </param>
    /// <param name="value">
    /// <para>Field value to set.</para>
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="attributeField" /> is a <see langword="null"/> reference.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public void SetFieldValue([NotNull] UAAttributeField attributeField, [CanBeNull] object value)
    {
        Always.RequiresNotNull(attributeField, nameof(attributeField));

        // Stored as a successful result with a null first argument; an existing entry for the same
        // field is replaced. A null value is stored as well and later reads back as a present
        // null.
        FieldResults[attributeField] = new ValueResult((object)null, value);
    }

    /// <summary>
    /// Attempts to get a field value.
    /// </summary>
    /// <param name="attributeField">
    /// <para>Attribute as a combination of attribute identifier, index range and data encoding name.</para>
    /// </param>
    /// <param name="value">
    /// <para>Value of the field.</para>
    /// </param>
    /// <returns>
    /// <para><see langword="true" /> if a value was present and was assigned to <paramref name="value" />, <see langword="false" /> otherwise.</para>
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="attributeField" /> is a <see langword="null"/> reference.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public bool TryGetFieldValue([NotNull] UAAttributeField attributeField, [CanBeNull] out object value)
    {
        Always.RequiresNotNull(attributeField, nameof(attributeField));

        // Assigned first so the out value is null on every false return.
        value = null;
        if (!FieldResults.TryGetValue(attributeField, out var fieldResult))
        {
            return false;
        }

        // A field whose result is present but failed counts as absent to callers.
        if (!fieldResult.Succeeded)
        {
            return false;
        }

        value = fieldResult.Value;
        return true;
    }

    /// <summary>
    /// Attempts to get a field value.
    /// </summary>
    /// <typeparam name="TValue">
    /// <para>Type of value expected.</para>
    /// </typeparam>
    /// <param name="attributeField">
    /// <para>Attribute as a combination of attribute identifier, index range and data encoding name.</para>
    /// </param>
    /// <param name="value">
    /// <para>Value of the field.</para>
    /// </param>
    /// <returns>
    /// <para><see langword="true" /> if a value of type <typeparamref name="TValue" /> was present and was assigned to <paramref name="value" />,
    /// <see langword="false" /> otherwise.</para>
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="attributeField" /> is a <see langword="null"/> reference.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public bool TryGetFieldValue<TValue>([NotNull] UAAttributeField attributeField, [CanBeNull] out TValue value)
    {
        Always.RequiresNotNull(attributeField, nameof(attributeField));

        // The out value stays at its default on every false return.
        value = default;
        if (!TryGetFieldValue(attributeField, out var untypedValue))
        {
            return false;
        }

        // A present null value fails the pattern test, so this overload returns false for it even
        // though the untyped overload returns true.
        if (!(untypedValue is TValue typedValue))
        {
            return false;
        }

        value = typedValue;
        return true;
    }

    #endregion

    #region Implementation of ICloneable

    /// <remarks>
    /// The method does not perform deep copy of all fields.
    /// </remarks>
    /// <summary>
    /// <para>Creates a new object that is a copy of the current instance.</para>
    /// </summary>
    /// <returns>
    /// <para>A copy of this object.</para>
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Goes through the copy constructor, which copies the dictionary itself; the ValueResult
        // entries are shared with this instance, not duplicated.
        return DeepClone();
    }

    #endregion

    #region Implementation of ISerializable

    /// <summary>
    /// <para>Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.</para>
    /// </summary>
    /// <param name="info"><see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="info"/> is a <see langword="null"/> reference.</para>
    /// </exception>
    /// <exception cref="T:System.Runtime.Serialization.SerializationException">
    /// <para>The class name is <see langword="null"/> or <see cref="T:System.Runtime.Serialization.FormatterConverter"/> is <see langword="null"/>.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so a null info fails here rather than inside base
        // serialization.
        Always.RequiresNotNull(info, nameof(info));
        #region Base class processing
        // The base members are written first, matching the deserialization constructor, which
        // restores base state before reading FieldResults.
        base.GetObjectData(info, context);
        #endregion
        #region Property serializations
        // The entry name must stay in step with the deserialization constructor.
        info.AddValue(nameof(FieldResults), FieldResults);
        #endregion
    }

    #endregion

    #region Implementation of _UAEventData

    // COM entry point; a non-null argument of the wrong type throws InvalidCastException from the
    // cast.
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    void _UAEventData.SetFieldValue(object attributeField, object value)
    {
        // Checked before the cast, because casting a null reference would succeed and defer the
        // failure.
        Always.RequiresNotNull(attributeField, nameof(attributeField));

        SetFieldValue((UAAttributeField)attributeField, value);
    }

    // Same argument rules as the COM SetFieldValue.
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    bool _UAEventData.TryGetFieldValue(object attributeField, out object value)
    {
        Always.RequiresNotNull(attributeField, nameof(attributeField));

        return TryGetFieldValue((UAAttributeField)attributeField, out value);
    }

    // Explicit implementation so COM clients can get the runtime type through the interface.
    Type _UAEventData.GetType()
    {
        return GetType();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Determines whether the specified <see cref="UAEventData"/> value is equal
    /// to the current <see cref="UAEventData"/> value.
    /// </summary>
    /// <param name="other">
    /// <para>The <see cref="UAEventData"/> value to compare with the current <see cref="UAEventData"/> value.</para>
    /// </param>
    /// <returns>
    /// <para><see langword="true" /> if the specified <see cref="UAEventData"/> value is
    /// equal to the current <see cref="UAEventData"/> value; <see langword="false" /> otherwise.</para>
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="other"/> is a <see langword="null"/> reference.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAEventData other)
    {
        // Callers in this class check for null first; a direct null argument throws.
        Always.RequiresNotNull(other, nameof(other));

        // The base comparison must also hold, so the base state takes part in equality alongside
        // the field results.
        return
            base.Equals(other)
            && other.FieldResults == FieldResults
            ;
    }

    /// <summary>
    /// <para>Reads XML data into the current object.</para>
    /// </summary>
    /// <param name="reader">
    /// <para><see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</para>
    /// </param>
    /// <exception cref="T:System.ArgumentException">
    /// <para>Invalid argument value or property value in the XML data.</para>
    /// </exception>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="reader" /> is a <see langword="null" /> reference.</para>
    /// </exception>
    /// <exception cref="T:System.InvalidOperationException">
    /// <para>An error occured during the deserialization of XML data.</para>
    /// </exception>
    /// <exception cref="T:System.Xml.XmlException">
    ///   <para>Invalid XML in the XML data.</para>
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        #region Base class processing
        base.ReadXmlElement(reader);
        #endregion
        #region Property deserializations
        // FieldResults is optional in the XML because an empty dictionary is not written.
        if (reader.IsStartElement(nameof(FieldResults), XmlNs))
        {
            FieldResults = reader.DeserializeNotNull<UAFieldResultDictionary>(nameof(FieldResults), XmlNs);
        }
        else
        {
            // With no element present the existing dictionary is cleared in place, so reading into
            // a reused instance cannot keep stale entries and the dictionary reference is kept.
            ResetFieldResults();
        }
        #endregion
    }

    /// <summary>
    /// <para>Writes XML data from the current object.</para>
    /// </summary>
    /// <param name="writer">
    /// <para><see cref="T:System.Xml.XmlWriter"/> stream from which the object is serialized.</para>
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="writer" /> is a <see langword="null" /> reference.</para>
    /// </exception>
    /// <exception cref="T:System.InvalidOperationException">
    /// <para>An error occured during the serialization of XML data.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        #region Base class processing
        base.WriteXmlElement(writer);
        #endregion
        #region Property serializations
        // Skipped when empty; ReadXmlElement treats a missing element as empty, so the round trip
        // still matches.
        if (ShouldSerializeFieldResults())
        {
            writer.Serialize(nameof(FieldResults), XmlNs, FieldResults);
        }
        #endregion
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Gets the most specific XML namespace for current instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Computed from the runtime type, so a derived class reads and writes its elements under
        // its own namespace.
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace(this);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Creates a deep clone of the target instance.
    /// </summary>
    /// <returns>
    /// <para>A deep clone of the target instance.</para>
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private UAEventData DeepClone()
    {
        // Copies through the copy constructor, so the clone gets its own dictionary and a fresh,
        // uncached base event view.
        return new UAEventData(this);
    }

    /// <summary>
    /// <para>Represents a method that checks the invariant of the object.</para>
    /// </summary>
    [UsedImplicitly]
    [ThrowsNothing]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// <para>Empties the <see cref="FieldResults"/> collection.</para>
    /// </summary>
    [ThrowsNothing]
    private void ResetFieldResults()
    {
        // Clears in place instead of assigning a new dictionary, so anyone holding the dictionary
        // reference sees it emptied.
        FieldResults.Clear();
    }

    /// <summary>
    /// Tells whether the <see cref="FieldResults"/> property should be serialized.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> if the <see cref="FieldResults"/> property should be serialized; <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    private bool ShouldSerializeFieldResults()
    {
        // An empty dictionary is the default and is not written.
        return FieldResults.Count != 0;
    }

    #endregion

    #region Fields

    /// <summary>
    ///   <para>Holds the value of the <see cref="BaseEvent"/> property.</para>
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UABaseEventObject _baseEventObject;

    /// <summary>
    ///   <para>Holds the value of the <see cref="FieldResults"/> property.</para>
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private UAFieldResultDictionary _fieldResults;

    #endregion
}
