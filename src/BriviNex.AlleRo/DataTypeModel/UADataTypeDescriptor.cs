using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel;

/// <summary>
/// Identifies an OPC UA data type together with its data type dictionary.
/// </summary>
#region Attributes

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UADataTypeDescriptor))]
[ComVisible(true)]
[Description("Identifies an OPC UA data type together with its data type dictionary.")]
[Designable]
[DisplayName("OPC-UA Data Type Descriptor")]
[Guid("AED76FCB-7835-4064-B80D-027EA36A2F2B")]
[InheritTesters(false)]
[Instances("BriviNex.EasyOpcFactory.UA.DataTypeModel.UADataTypeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UADataTypeDescriptor))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]

#endregion
public class UADataTypeDescriptor : Info, _UADataTypeDescriptor
{
    #region Private Fields

    // Never null: both constructors and the DataTypeDictionaryId setter reject null before storing
    // it here.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAModelNodeDescriptor _dataTypeDictionaryDescriptor;

    #endregion // Private Fields

    #region Public Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UADataTypeDescriptor()
        : this(UAModelNodeDescriptor.Null, null)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="dataTypeDescriptor">The original <see cref="UADataTypeDescriptor"/> object.</param>
    public UADataTypeDescriptor([NotNull] UADataTypeDescriptor dataTypeDescriptor)
        : this(
            new UAModelNodeDescriptor(Always.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDictionaryId),
            Always.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDescription.WeakClone())
    {
    }

    /// <summary>
    /// Value constructor.
    /// </summary>
    /// <param name="dataTypeDictionaryDescriptor">Model node representing the dataTypeDictionary.</param>
    /// <param name="dataTypeDescription">Identification of the data type.</param>
    public UADataTypeDescriptor(
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryDescriptor,
        [CanBeNull] object dataTypeDescription)
    {
        // Throws before any state is assigned, so a rejected call leaves no partly built instance.
        Always.RequiresNotNull(dataTypeDictionaryDescriptor, nameof(dataTypeDictionaryDescriptor));

        // Null is allowed here. The default constructor and Null rely on that, and no validation
        // runs on this path.
        this.DataTypeDescription = dataTypeDescription;

        // Assigned to the field directly rather than through DataTypeDictionaryId, so the setter's
        // ValidateDataTypeDescription call is not made during construction.
        this._dataTypeDictionaryDescriptor = dataTypeDictionaryDescriptor;
    }

    #endregion // Public Constructors

    #region Protected Constructors

    /// <summary>
    /// Constructor required for serialization.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
    protected UADataTypeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The base constructor has already received info through PassThroughNonNull. This check
        // keeps the same contract visible in this constructor.
        Always.RequiresNotNull(info, nameof(info));

        // The key names here must match those written in GetObjectData, or deserialization of
        // existing data fails.
        this._dataTypeDictionaryDescriptor = info.GetObjectNotNull<UAModelNodeDescriptor>("DataTypeDictionaryDescriptor");
        // GetObject, not GetObjectNotNull, because a null description is a valid serialized state.
        this.DataTypeDescription = info.GetObject("DataTypeDescription");
    }

    #endregion // Protected Constructors

    #region Public Static Fields

    /// <summary>
    /// Gets the null object for this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UADataTypeDescriptor Null
    {
        // A fresh instance is built on every access, so a caller that mutates the result cannot
        // change what other callers get. Compare against it with == or Equals, never by reference.
        get { return new UADataTypeDescriptor(); }
    }

    #endregion // Public Static Fields

    #region Public Static Non-primitive Operations

    /// <summary>
    /// Equality operator. Compares two instances for value equality.
    /// </summary>
    /// <param name="left">The instance to the left of the operator.</param>
    /// <param name="right">The instance to the right of the operator.</param>
    /// <returns>Returns true if the two instances are equal; false otherwise.</returns>
    public static bool operator ==([CanBeNull] UADataTypeDescriptor left, [CanBeNull] UADataTypeDescriptor right)
    {
        // The static object.Equals returns true for two nulls and false when only one side is
        // null. Otherwise it calls the virtual Equals(object) below.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator. Compares two instances for a value distinction.
    /// </summary>
    /// <param name="left">The instance to the left of the operator.</param>
    /// <param name="right">The instance to the right of the operator.</param>
    /// <returns>Returns true if the two instances are not equal; false otherwise.</returns>
    public static bool operator !=([CanBeNull] UADataTypeDescriptor left, [CanBeNull] UADataTypeDescriptor right)
    {
        return !Equals(left, right);
    }

    #endregion // Public Static Non-primitive Operations

    #region Public Non-primitive Instance Properties

    /// <summary>
    /// Identification of the data type inside the data type dictionary.
    /// </summary>
    [DefaultValue(null)]
    [Description("Identification of the data type inside the data type dictionary.")]
    [DisplayName("Data Type Description")]
    [PropertyBehavior(hasGetter: true)]
    public object DataTypeDescription
    {
        get;
        set;
    }

    /// <summary>
    /// The model node of the data type dictionary.
    /// </summary>
    [Description("The model node of the data type dictionary.")]
    [DisplayName("Data Type Dictionary ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(hasGetter: true)]
    public UAModelNodeDescriptor DataTypeDictionaryId
    {
        get => this._dataTypeDictionaryDescriptor; 
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            if (this.DataTypeDescription != null)
                this.ValidateDataTypeDescription(this.DataTypeDescription);
            this._dataTypeDictionaryDescriptor = value;
        }
    }

    #endregion // Public Non-primitive Instance Properties

    #region Public Non-primitive Instance Methods

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An object to compare with this instance.</param>
    /// <returns>Returns true if <paramref name="obj"/> has the same value as this instance.</returns>
    public override bool Equals(object obj)
    {
        // Null never equals an instance, which keeps a == null false for any non-null a.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact runtime type match, so a UADataTypeDescriptor never equals a
        // UADataTypeDescriptor<T> with the same values. This keeps Equals symmetric across the
        // hierarchy.
        if (obj.GetType() != this.GetType())
            return false;
        // The cast is guaranteed by the type check above, and this reaches the protected typed
        // overload.
        return Equals((UADataTypeDescriptor)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Returns the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Combines base, dictionary and description hashes with the usual multiply-by-397-then-xor
        // step. It must use exactly the fields compared in Equals(UADataTypeDescriptor), so that
        // equal instances hash equally.
        return ((((base.GetHashCode() * 397) ^ this._dataTypeDictionaryDescriptor.GetHashCode()) * 397) ^ this.DataTypeDescription.ValueHashCode());
    }

    /// <summary>
    /// Sets the identification of the data type inside the data type dictionary.
    /// </summary>
    [Browsable(false)]
    [Description("Sets the identification of the data type inside the data type dictionary.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void SetDataTypeDescription(object dataTypeDescription)
    {
        this.DataTypeDescription = dataTypeDescription;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>Returns a string that represents the current object.</returns>
    public override string ToString()
    {
        // Only the description is shown. Two descriptors from different dictionaries can print the
        // same text.
        return StringUtilities.FormatValue(this.DataTypeDescription);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // Goes through the copy constructor, which creates a new dictionary descriptor and a
        // WeakClone of the description instead of sharing references.
        return this.DeepClone();
    }

    /// <summary>
    /// Populates the specified <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // These key names are read back by the serialization constructor and must stay identical
        // to it.
        info.AddValue("DataTypeDictionaryDescriptor", this.DataTypeDictionaryId);
        info.AddValue("DataTypeDescription", this.DataTypeDescription);
    }

    #endregion // Public Non-primitive Instance Methods

    #region ComVisible Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UADataTypeDescriptor.DisplayString
    {
        // COM clients have no ToString, so this exposes the same text.
        get { return this.ToString(); }
    }

    /// <summary>
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    /// <returns>The exact runtime type of the current instance.</returns>
    Type _UADataTypeDescriptor.GetType()
    {
        // Explicit implementation so COM can query the runtime type. base.GetType returns the most
        // derived type, for example UADataTypeDescriptor<T>.
        return base.GetType();
    }

    #endregion // COM Visible Fields

    #region Protected Non-primitive Instance Methods

    /// <summary>
    /// Evaluates the valitidy of the given data type description.
    /// </summary>
    /// <param name="dataTypeDescription">Identification of the data type.</param>
    protected virtual void ValidateDataTypeDescription([NotNull] object dataTypeDescription)
    {
        // The base rule only rejects null. Overrides add type checks and must call this first, so
        // that later checks can assume a non-null argument.
        Always.RequiresNotNull(dataTypeDescription, nameof(dataTypeDescription));
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified <see cref="UADataTypeDescriptor"/> value.
    /// </summary>
    /// <param name="other">A <see cref="UADataTypeDescriptor"/> value to compare to this instance.</param>
    /// <returns>True if <paramref name="other"/> has the same value as this instance; otherwise, false.</returns>
    protected bool Equals([NotNull] UADataTypeDescriptor other)
    {
        // Only reached from Equals(object) after the null and type checks, so other is never null
        // there.
        Always.RequiresNotNull(other, nameof(other));

        // Base state is compared first, and any mismatch short-circuits before the more expensive
        // value comparisons.
        if (!base.Equals(other))
            return false;
        if (!this._dataTypeDictionaryDescriptor.Equals(other._dataTypeDictionaryDescriptor))
            return false;
        // Value equality, not reference equality, so two separately cloned descriptions with the
        // same content compare equal.
        if (!ObjectUtilities.ValueEquals(this.DataTypeDescription, other.DataTypeDescription))
            return false;

        // Attention: Don't forget to modify GetHashCode when adding/removing fields here
        return true;
    }

    #endregion // Protected Non-primitive Instance Methods

    #region Protected Instance Methods

    /// <summary>
    /// Deserializes itself using the specified XML element reader.
    /// </summary>
    /// <param name="reader">XML element reader.</param>

    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        // A missing element yields UAModelNodeDescriptor.Null. The value is assigned through the
        // property setter, so its null check and validation run during XML reads.
        this.DataTypeDictionaryId = reader.DeserializeWithDefault<UAModelNodeDescriptor>("DataTypeDictionaryDescriptor", this.XmlNs, UAModelNodeDescriptor.Null);
        // Polymorphic read, because the description can be any type and its concrete type must
        // come back from the XML.
        this.DataTypeDescription = reader.PolymorphicDeserialize<object>("DataTypeDescription", this.XmlNs);
    }

    /// <summary>
    /// Serializes itself using the specified <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="writer"><see cref="XmlWriter"/> that XML data will be serialized to.</param>

    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        // Uses the same UAModelNodeDescriptor.Null default as the read side. Changing the default
        // on only one side changes what round-trips.
        writer.SerializeWithDefault("DataTypeDictionaryDescriptor", this.XmlNs, this.DataTypeDictionaryId, UAModelNodeDescriptor.Null);
        // Polymorphic write, so the runtime type of the description is recorded and can be
        // restored on read.
        writer.PolymorphicSerialize("DataTypeDescription", this.XmlNs, this.DataTypeDescription);
    }

    #endregion // Protected Instance Methods

    #region Private Instance Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Element names are read and written under the data contract namespace of the runtime
        // type. A derived type therefore uses its own namespace.
        get { return this.DataContractStaticNamespace(); }
    }

    #endregion // Private Instance Properties

    #region Private Methods

    /// <summary>
    /// Clone itself using copy constructor.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private UADataTypeDescriptor DeepClone()
    {
        // The copy constructor is the single cloning path, so Clone and copying stay consistent.
        return new UADataTypeDescriptor(this);
    }

    #endregion // Private Methods

    #region ObjectInvariant

    // Kept for tooling that looks it up by name. It currently checks nothing.
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion // ObjectInvariant

    #region XAML Reset/ShouldSerialize property methods

    // The Reset<Property> naming convention is discovered by reflection for XAML and designers.
    // Renaming the property or this method breaks that link.
    private void ResetDataTypeDictionaryId()
    {
        this.DataTypeDictionaryId = UAModelNodeDescriptor.Null;
    }

    // Paired with ResetDataTypeDictionaryId: the property is only serialized when it differs from
    // UAModelNodeDescriptor.Null.
    private bool ShouldSerializeDataTypeDictionaryId()
    {
        return !(this.DataTypeDictionaryId == UAModelNodeDescriptor.Null);
    }

    #endregion
}

/// <summary>
/// Identifies an OPC UA data type together with its data type dictionary.
/// </summary>
#region Attributes

[DisplayName("OPC-UA Data Type Descriptor")]

#endregion
internal sealed class UADataTypeDescriptor<T>
    : UADataTypeDescriptor
{
    #region Public Constructors

    /// <summary>
    /// Value constructor.
    /// </summary>
    /// <param name="dataTypeDictionaryDescriptor">Model node representing the dataTypeDictionary.</param>
    /// <param name="dataTypeDescription">Identification of the data type.</param>
    public UADataTypeDescriptor(
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryDescriptor,
        [NotNull] T dataTypeDescription)
        : base(
            Check.PassThroughNonNull(dataTypeDictionaryDescriptor, nameof(dataTypeDictionaryDescriptor)),
            Check.PassThroughNonNull(dataTypeDescription, nameof(dataTypeDescription)))
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="dataTypeDescriptor">The original <see cref="UADataTypeDescriptor"/> object.</param>
    public UADataTypeDescriptor([NotNull] UADataTypeDescriptor dataTypeDescriptor)
        : this(
            new UAModelNodeDescriptor(Check.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDictionaryId),
            (T)Check.PassThroughNonNull(dataTypeDescriptor, nameof(dataTypeDescriptor)).DataTypeDescription.WeakClone())
    {
    }

    #endregion // Public Constructors

    #region Public Non-primitive Instance Properties

    /// <summary>
    /// Identification of the data type inside the data type dictionary.
    /// </summary>
    #region Attributes

    [DisplayName("Data Type Description")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(hasGetter: true)]

    #endregion
    public new T DataTypeDescription
    {
        // Casts the stored object. For a value type T, a null stored value makes the unboxing cast
        // throw.
        get => (T)base.DataTypeDescription;

        // Stored in the base property, so equality, hashing and serialization see the same value
        // as the untyped view.
        set => base.DataTypeDescription = value;
    }
    #endregion

    #region Public Non-primitive Instance Methods

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // Overridden so a clone stays a UADataTypeDescriptor<T> instead of falling back to the
        // base type's copy.
        return this.DeepClone();
    }

    /// <summary>
    /// Evaluates the valitidy of the given data type description.
    /// </summary>
    /// <param name="dataTypeDescription">Identification of the data type.</param>
    protected override void ValidateDataTypeDescription(object dataTypeDescription)
    {
        base.ValidateDataTypeDescription(dataTypeDescription);
        // The base call has already rejected null, so this test only fails for a non-null value of
        // another type.
        if (!(dataTypeDescription is T))
            throw new ArgumentException($"The OPC UA data type description \"{dataTypeDescription.GetType()}\" is not compatible with \"{typeof(T)}\".", nameof(dataTypeDescription)).SetErrorId("BriviNex.{6207D835}");
    }

    #endregion // Public Non-primitive Instance Methods

    #region Private Methods

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private UADataTypeDescriptor<T> DeepClone()
    {
        // The typed copy constructor casts the WeakClone result back to T.
        return new UADataTypeDescriptor<T>(this);
    }

    #endregion // Private Methods
}
