/*
 * Holds one alarm-and-event condition: a display name and an array of subcondition names, both
 * non-null. It compares by value, can be cloned, and converts to and from binary serialization,
 * XML and a COM interface. The default and copy constructors both pass a name and an array to a
 * two-argument constructor. Equals and GetHashCode use only these two values. The serialization
 * constructor and GetObjectData must use the same "Name" and "SubconditionNames" keys, and
 * ReadXmlElement must read elements in the order WriteXmlElement writes them. When XML is read, a
 * missing name becomes DefaultName and missing subcondition names become an empty array.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OpcSupplementary.AddressSpace;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Facets;
using System.ComponentModel;
#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
#region AEConditionElement class
/// <summary>
/// Contains information gathered about an OPC event condition.
/// </summary>
[Description("Contains information gathered about an OPC event condition.")]
[Designable]
[Facet("BriviNex.EasyOpc.AlarmsAndEvents.Forms.AEConditionElementContent, BriviNex.EasyOpcClassicForms, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString, typeof(IContent),
    "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEConditionElement)), CLSCompliant(true)]
[Guid("B25B39BE-F13F-42F3-972C-9AF835A4E383")]
[Serializable, KnownType(typeof(string[]))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcClassicFactory, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed partial class AEConditionElement : Info, _AEConditionElement, ICloneable
{
    #region Public constant and read-only members

    /// <summary>
    /// Default name of the item.
    /// </summary>
    public const string DefaultName = "";

    #endregion

    #region Private fields

    // Backing array for SubconditionNames. Clone writes this field directly so that the copy gets
    // its own array.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string[] _subconditionNames;

    // Backing field for Name. The Name setter rejects null, so the field stays non-null for as
    // long as it is assigned through the property.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _name;

    #endregion

    #region Constructors and factory methods

    /// <summary>
    /// Constructor.
    /// </summary>
    public AEConditionElement() : this(DefaultName, DefaultSubconditionNames)
    {
    }

    // Copy constructor. The name string can be shared because strings are immutable, but the
    // subcondition array is cloned, so replacing an element in the copy's array leaves the source
    // unchanged.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public AEConditionElement([NotNull] AEConditionElement conditionElement) : this(conditionElement.Name,
        (string[]) conditionElement.SubconditionNames.Clone())
    {
        ContractUtils.RequiresNotNull(conditionElement, "conditionElement");
        Contract.Requires(conditionElement.Name != null);
        Contract.Requires(conditionElement.SubconditionNames != null);

    }

    #endregion

    #region Serialization support members

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    private AEConditionElement
        ([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // The base class restores its own entries first. The two keys read here must match the
        // ones added in GetObjectData.
        ContractUtils.RequiresNotNull(info, "info");
        Name = info.GetString("Name");
        SubconditionNames = (string[])info.GetValue("SubconditionNames", typeof(string[]));
    }


    #endregion

    #region Equality operators

    // Value equality: the same reference, including both null, gives true. Exactly one null gives
    // false. Otherwise the result comes from comparing name and subcondition names.
    public static bool operator ==
        ([CanBeNull] AEConditionElement conditionElement1,
        [CanBeNull] AEConditionElement conditionElement2)
    {
        if (ReferenceEquals(conditionElement1, conditionElement2))
        {
            return true;
        }
        // The casts to object force a reference comparison, so this check does not call back into
        // this operator.
        if (((object)conditionElement1 == null) || ((object)conditionElement2 == null))
        {
            return false;
        }
        return conditionElement1.Equals(conditionElement2);
    }

    public static bool operator !=
        ([CanBeNull] AEConditionElement conditionElement1,
        [CanBeNull] AEConditionElement conditionElement2)
    {
        // Defined as the negation of == so the two operators always agree.
        return !(conditionElement1 == conditionElement2);
    }

    #endregion

    #region Conversion operators

    /// <summary>
    /// Converts the specified <see cref="AEConditionElement"/> to a <see cref="System.String"/>.
    /// </summary>
    [CanBeNull]
    public static implicit operator string([CanBeNull] AEConditionElement conditionElement)
    {
        // A null element converts to a null string instead of throwing. Otherwise the result is
        // Name, through ToString.
        if (ReferenceEquals(conditionElement, null))
            return null;
        return conditionElement.ToString();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Condition name. This is the string to be used for display purposes.
    /// </summary>
    [Description("Condition name. This is the string to be used for display purposes.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DefaultValue(DefaultName)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(string))]
    [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version="+BriviNex.EasyOpcClassicInternal.Constants.VersionString+", Culture=neutral, PublicKeyToken="+BriviNex.EasyOpcClassicInternal.Constants.PublickeyTokenString)]
    [PropertyBehavior(true)]
    [NotNull]
    public string Name
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _name;
        }
        set
        {
            // Null is rejected, which keeps the non-null rule that ToString, GetHashCode and the
            // XML writer depend on.
            ContractUtils.RequiresNotNull(value, "value");
            _name = value;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified instance is equal to this instance.
    /// </summary>
    /// <param name="obj">The instance to compare to this instance.</param>
    /// <returns>
    /// <b>true</b> if the two instances are equal, <b>false</b> otherwise.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Check parameter for null
        if (obj == null)
            return false;
        // Check type of parameter
        if (this.GetType() != obj.GetType())
            return false;
        // We have already checked at this point that both instances have the same type
        AEConditionElement other = (AEConditionElement)obj;
        // Because other is typed AEConditionElement, this call resolves to the private overload
        // that compares values, not back to this method.
        return Equals(other);
    }

    /// <summary>
    /// Returns hash code of the object.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
        // XORs the name's hash with a hash over the array elements. Two elements that Equals
        // treats as equal have the same name and the same element sequence, so they feed the same
        // inputs here.
        return Name.GetHashCode() ^ SubconditionNames.HashCodeOfElements();
    }

    /// <summary>
    /// Returns the string representation of this item.
    /// </summary>
    /// <returns>String representation of this item.</returns>
    [NotNull]
    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        // Returns the name itself, so DisplayString and the implicit string conversion both give
        // the condition name.
        return Name;
    }

    #region ICloneable Members

    // The explicit ICloneable implementation delegates to the private Clone, which gives the copy
    // its own subcondition array.
    object ICloneable.Clone()
    {
        return this.Clone();
    }

    #endregion

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityCritical]
    public override void GetObjectData
        ([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        // Base entries go in first, then the two entries that the serialization constructor reads
        // back by name.
        base.GetObjectData(info, context);
        info.AddValue("Name", Name);
        info.AddValue("SubconditionNames", SubconditionNames);
    }

    #endregion

    #region _AEConditionElement Members

    string _AEConditionElement.DisplayString
    {
        // For COM callers the display string is the same as the name.
        get { return this.ToString(); }
    }

    string _AEConditionElement.Name
    {
        get {return this.Name;}
        // COM callers may pass null. It is stored as an empty string because the Name setter would
        // reject null.
        set {this.Name = value ?? "";}
    }

    object[] _AEConditionElement.SubconditionNames
    {
        get
        {
            // COM sees each string as an object element. For example {"Hi", "Lo"} becomes an
            // object[] holding "Hi" and "Lo".
            return SubconditionNames.Cast<object>().ToArray();
        }
        set
        {
            // Cast<string> throws InvalidCastException during ToArray if any element is not a
            // string.
            SubconditionNames = value.Cast<string>().ToArray();
        }
    }

    void _AEConditionElement.SetSubconditionNames
        (ref string[] value)
    {
        // Hands the caller's array to the SubconditionNames property. The ref parameter is only
        // read here and is not reassigned.
        this.SubconditionNames = value;
    }

    Type _AEConditionElement.GetType()
    {
        // Gives COM clients the runtime type through the interface.
        return this.GetType();
    }

    #endregion

    #region Protected members

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        // The order must match WriteXmlElement: base content first, then Name, then the optional
        // SubconditionNames element.
        base.ReadXmlElement(reader);
        // If the Name element is absent, the name becomes DefaultName, the empty string.
        Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
        // ReSharper disable once AssignNullToNotNullAttribute
        if (reader.IsStartElement("SubconditionNames", XmlNs))
            SubconditionNames = reader.DeserializeNotNull<string[]>("SubconditionNames", XmlNs);
        else
            SubconditionNames = new string[] {};
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        // The name is written with DefaultName as its default, which pairs with the default the
        // reader uses.
        writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
        // Only a non-empty array is written. An empty one is rebuilt by ReadXmlElement when the
        // element is absent.
        if (ShouldSerializeSubconditionNames())
            writer.Serialize("SubconditionNames", XmlNs, SubconditionNames);
    }


    #endregion

    #region Private and internal members

    // Each call returns a new empty array, so no caller can change a shared default instance.
    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public static string[] DefaultSubconditionNames
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string[]>();
            return new string[] {};
        }
    }

    [NotNull]
    private AEConditionElement Clone()
    {
        ContractUtils.EnsuresNotNullResult<AEConditionElement>();
        // MemberwiseClone copies references only. Without the next line the clone and the original
        // would share one subcondition array.
        AEConditionElement result = (AEConditionElement)MemberwiseClone();
        result._subconditionNames = (string[]) _subconditionNames.Clone();
        return result;
    }

    private bool Equals([NotNull] AEConditionElement other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        // Names are compared as strings, and the arrays are compared in order. {"A","B"} and
        // {"B","A"} therefore make two elements unequal.
        return Name == other.Name && SubconditionNames.SequenceEqual(other.SubconditionNames);
    }

    // Named in the ResetX pattern that component designers find by reflection; it restores the
    // empty default array.
    private void ResetSubconditionNames()
    {
        SubconditionNames = DefaultSubconditionNames;
    }

    // Named in the ShouldSerializeX pattern for designers. WriteXmlElement also calls it to skip
    // an empty array.
    private bool ShouldSerializeSubconditionNames()
    {
        return SubconditionNames.Length != 0;
    }

    // Namespace used for every XML element this class reads and writes.
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return BriviNex.EasyOpcClassicInternal.Constants.XmlNamespace;
        }
    }

    #endregion
}
#endregion
}
