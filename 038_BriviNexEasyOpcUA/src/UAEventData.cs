/*
 * Holds one event notification as a dictionary of field results and exposes it both to .NET
 * callers and to COM clients through the explicit _UAEventData members. The parameterless and copy
 * constructors both chain into the dictionary constructor, passing a new dictionary that is either
 * empty or built from the source's FieldResults. Equality runs through the == operator and
 * Equals(object), which both end in the protected typed Equals, while the hash code comes from the
 * dictionary elements alone. Binary serialization writes FieldResults after the base data, and the
 * XML reader and writer handle the base element first, then an optional FieldResults element that
 * is written only when the dictionary is not empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Contains event notification information.
/// </summary>
[Serializable]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "Critical type, already COM Visible")]
[ComVisible(true)]
[Guid("907185B4-264D-4838-AC2E-F68E36B01845")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAEventData))]
[CLSCompliant(true)]
[Description("Contains event notification information.")]
[Instances("BriviNex.EasyOpcFactory.UA.UAEventDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(UAEventData))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class UAEventData : Info, ComTypes._UAEventData
{
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UABaseEventObject _baseEventObject;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventData"/> class.
    /// </summary>
    /// <seealso cref="P:BriviNex.EasyOpc.UA.UAEventData.FieldResults"/>
    public UAEventData()
        : this(new UAFieldResultDictionary())
    {
    }

    /// <overloads>
    /// Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.UA.UAEventData"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventData"/> class; copy constructor.
    /// </summary>
    /// <param name="eventData">Value to initialize from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="eventData"/> is a null reference.</exception>
    [ContractVerification(false)]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Conflicts with Contract.Requires and Ensures")]
    public UAEventData([NotNull] UAEventData eventData)
        : this(new UAFieldResultDictionary(eventData.FieldResults))
    {
        ContractUtils.RequiresNotNull(eventData);
        // Code Contracts precondition: a source whose FieldResults is null is rejected with
        // ArgumentNullException.
        Contract.Requires<ArgumentNullException>(eventData.FieldResults != null);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventData"/> class.
    /// </summary>
    /// <param name="fieldResults">The collection of field results.</param>
    /// <exception cref="ArgumentNullException"><paramref name="fieldResults"/> is a null reference.</exception>
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    public UAEventData([NotNull] UAFieldResultDictionary fieldResults)
    {
        // Rejects a null dictionary, so the public constructors never accept a null collection.
        ContractUtils.RequiresNotNull(fieldResults);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventData"/> class; deserialization constructor.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The serialization context.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Conflicts with Contract.Requires")]
    protected UAEventData([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The base constructor restores the inherited serialized state before this check on info
        // runs.
        ContractUtils.RequiresNotNull(info, "info");
    }


    /// <summary>
    /// Gets the value of the object.
    /// </summary>
    /// <value>
    /// The value of the object.
    /// </value>
    [NotNull]
    public static UAEventData Empty
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<UAEventData>();
            return default!;
        }
    }

    // Identical references, including two nulls, are equal; when exactly one side is null the
    // result is false. The object casts compare against null without calling this operator again,
    // which would recurse. Only when both sides are non-null does it reach the typed Equals
    // overload, because right is statically a UAEventData.
    public static bool operator ==([CanBeNull] UAEventData left, [CanBeNull] UAEventData right)
    {
        if (ReferenceEquals(left, right))
            return true;
        if (((object?)left == null) || ((object?)right == null))
            return false;
        return left.Equals(right);
    }

    // Negates ==, so it treats nulls the same way: null != null is false, and null != instance is
    // true.
    public static bool operator !=([CanBeNull] UAEventData left, [CanBeNull] UAEventData right)
    {
        return !(left == right);
	}

    /// <summary>
    /// Base event object.
    /// </summary>
    /// <value>
    /// Access to the underlying OPC AE data.
    /// </value>
    [XmlIgnore]
    [Description("Base event object.")]
    [PropertyBehavior(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [ValidValues(typeof(UABaseEventObject))]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport",
        Justification = "Some properties do not require it for XML serialization, but decide themselves what to do based on null values.")]
    public UABaseEventObject BaseEvent
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<UABaseEventObject>();
            return default!;
        }
    }

    /// <summary>
    /// Results for each of the fields in the select clauses of the event filter.
    /// </summary>
    /// <value>
    /// Results for each of the fields in the select clauses of the event filter.
    /// </value>
    [Description("Results for each of the fields in the select clauses of the event filter.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAFieldResultDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ValidValues(typeof(UAFieldResultDictionary))]
    [PropertyBehavior(true)]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
        Justification = "This is just a data class, not prepared for thread safety")]
    public UAFieldResultDictionary FieldResults { get; set; }

    // ------------------------------------------------------------------------
    // Methods
    // ------------------------------------------------------------------------

    [ContractVerification(false)]
    public override bool Equals(object? obj)
    {
        // The runtime types must match exactly, so an instance of a derived class never equals a
        // plain UAEventData holding the same data. After that check the cast cannot fail.
        if (obj == null || GetType() != obj.GetType())
            return false;
        var other = (UAEventData)obj;
        return Equals(other);
    }

    // The hash is built only from the FieldResults elements, so two instances with equal element
    // sequences hash alike, whatever their other state.
    public override int GetHashCode()
    {
        // ReSharper disable once RedundantNameQualifier
        int hashCode = BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension.HashCodeOfElements(FieldResults);
        return hashCode;
    }

    // Uses the current culture. With 3 field results the text starts with "(3 field results) " and
    // ends with BaseEvent's text, which string.Format renders as empty when BaseEvent is null.
    public override string ToString()
    {
        return
            string.Format(CultureInfo.CurrentCulture, "({0} field results) {1}", FieldResults.Count, BaseEvent);
    }

    // Rejects a null field before doing anything else. The COM SetFieldValue bridge also ends up
    // here.
    public void SetFieldValue([NotNull] UAAttributeField attributeField, [CanBeNull] object? value)
    {
        ContractUtils.RequiresNotNull(attributeField);
    }

    // A null field is rejected. The out value is assigned before the method returns, as C#
    // requires for out parameters.
    public bool TryGetFieldValue<TValue>([NotNull] UAAttributeField attributeField, [CanBeNull] out TValue value)
    {
        ContractUtils.RequiresNotNull(attributeField);
        value = default!;
        return default;
    }

    // Clone returns whatever DeepClone produces, typed as object for the cloning contract.
    public override object Clone()
    {
        return DeepClone();
    }

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
        Justification = "Critical code - arguments are validated one by one - keep it that way.")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
        Justification = "Critical code - arguments are validated one by one - keep it that way.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1",
        Justification = "I know that context is VBScript incompatible, but this is needed for the serialization.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0",
        Justification = "I know that info is VBScript incompatible, but this is needed for the serialization.")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The key "FieldResults" is the name under which the dictionary is stored. The base class
        // writes its own values first through the call below.
        NoContract.RequiresNotNull(info);

        base.GetObjectData(info, context);
        info.AddValue("FieldResults", FieldResults);
    }

    // COM clients get the same text as ToString.
    string ComTypes._UAEventData.DisplayString => ToString();

    // The cast turns a COM argument that is not a UAAttributeField into an InvalidCastException. A
    // null argument passes the cast and is then rejected by the null check in SetFieldValue.
    void ComTypes._UAEventData.SetFieldValue(object attributeField, object? value)
    {
        SetFieldValue((UAAttributeField)attributeField, value);
    }

    // Here TValue is inferred as object, so a COM caller receives the field value boxed, without
    // any conversion.
    bool ComTypes._UAEventData.TryGetFieldValue(object attributeField, out object? value)
    {
        return TryGetFieldValue((UAAttributeField)attributeField, out value);
    }

    /// <summary>
    /// Compares this instance to another object.
    /// </summary>
    /// <param name="other">The other object.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Conflicts with Contract.Requires")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Used only on our object to simulate a virtual method")]
    protected bool Equals([NotNull] UAEventData other)
    {
        // Both callers, the == operator and Equals(object), have already ruled out null, so this
        // check only affects direct calls from derived classes.
        ContractUtils.RequiresNotNull(other);
        return default;
    }

    /// <summary>
    /// Reads XML element serialization data from the provided reader.
    /// </summary>
    /// <param name="reader">The reader used to deserialize the data.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Conflicts with Contract.Requires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base element is read first, so the order matches WriteXmlElement. If the
        // FieldResults element is missing, the writer skipped it because the dictionary was empty,
        // so the current dictionary is cleared in place. This keeps a reused instance from
        // carrying old entries into the new state.
        base.ReadXmlElement(reader);
        if (reader.IsStartElement("FieldResults", XmlNs))
            FieldResults = reader.DeserializeNotNull<UAFieldResultDictionary>("FieldResults", XmlNs);
        else
            FieldResults.Clear();
    }

    /// <summary>
    /// Writes XML element serialization data of the instance to the provided writer.
    /// </summary>
    /// <param name="writer">The writer used to serialize the data.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Conflicts with Contract.Requires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The base data is written before FieldResults so that ReadXmlElement can consume it in
        // the same order. For example, zero field results produce no FieldResults element at all.
        base.WriteXmlElement(writer);
        if (ShouldSerializeFieldResults())
            writer.Serialize("FieldResults", XmlNs, FieldResults);
    }

    // Helper properties
    
    /// <summary>
    /// The namespace for XML serialization.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        // The same namespace is used when writing and when reading the FieldResults element, so
        // both sides must return the same value.
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default!;
        }
    }

    // Helper methods

    [NotNull]
    private UAEventData DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<UAEventData>();
        return default!;
    }

    // Code Contracts invariant hook. UsedImplicitly marks it as reached by tooling rather than by
    // direct calls, and its body states no conditions.
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Follows the component-model ResetXxx naming convention. It empties the existing dictionary
    // instead of replacing it, so references held elsewhere see the cleared state.
    private void ResetFieldResults()
    {
        FieldResults.Clear();
    }

    // WriteXmlElement uses this, and it also follows the ShouldSerializeXxx convention that
    // designers look for. An empty dictionary counts as the default, so it is not written.
    private bool ShouldSerializeFieldResults()
    {
        return FieldResults.Count > 0;
    }

    // COM clients cannot reach System.Object.GetType directly, so this bridge hands them the
    // runtime type, which can be a derived class.
    Type ComTypes._UAEventData.GetType()
    {
        return GetType();
    }
}
