using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.OperationModel
{

/// <summary>
/// Holds arguments needed to browse OPC UA server nodes.
/// </summary>
/// <threadsafety static="true" instance="false"/>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UABrowseArguments))]
[ComVisible(true)]
[Description("Holds arguments needed to browse OPC UA server nodes.")]
[Designable]
[DisplayName("OPC-UA Browse Arguments")]
[Guid("99224489-664b-4eef-85dd-04e750f1ae01")]
[InheritTesters(false)]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UABrowseArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UABrowseArguments: UANodeArguments, ComTypes._UABrowseArguments
{

    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ThrowsNothing]
    public UABrowseArguments()
        : this(null, UAEndpointDescriptor.Null, UANodeDescriptor.Null, UABrowseParameters.Default)
    {
    }

    /// <summary>
    /// Partially initializing constructor.
    /// </summary>
    /// <param name="state">
    /// Arbitrary information specified by the caller, associated with the operation.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The endpoint to connect to.
    /// </param>
    /// <param name="nodeDescriptor">
    /// The identification of node whose children should be browsed.
    /// </param>
    /// <param name="browseParameters">
    /// Specifies which nodes will be returned.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Any of the arguments is <see langword="null"/>.
    /// </exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowseArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        : base(state, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
        Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // Checked in the body because the base constructor only validates the endpoint and node
        // descriptors; without this the field could start out null.
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        // All data members always valid (must be tested separately).
        _browseParameters = browseParameters;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="browseArguments">
    /// Arguments from which this instance will be (logically) copied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="browseArguments"/> is <see langword="null"/>.
    /// </exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [Throws(typeof(ArgumentNullException))]
    public UABrowseArguments([NotNull] UABrowseArguments browseArguments)
        : base(Always.PassThroughNonNull(browseArguments, nameof(browseArguments)))
    {
        // Copy all data members (must be tested separately).
        _browseParameters = new UABrowseParameters(browseArguments.BrowseParameters);
    }

    /// <summary>
    /// Partially initializing constructor.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// The endpoint to connect to.
    /// </param>
    /// <param name="nodeDescriptor">
    /// The identification of node whose children should be browsed.
    /// </param>
    /// <param name="browseParameters">
    /// Specifies which nodes will be returned.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Any of the arguments is <see langword="null"/>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UABrowseArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull]
        UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        : this(null, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
        Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)))
    {
    }

    /// <summary>
    /// Partially initializing constructor.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// The information model node to take endpoint and node descriptors from.
    /// </param>
    /// <param name="browseParameters">
    /// Specifies which nodes will be returned.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ThrowsNothing]
    public UABrowseArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        : this(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).EndpointDescriptor,
        Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor,
        Always.PassThroughNonNull(browseParameters, nameof(browseParameters)))
    {
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">
    /// The object to be populated with serialization information.
    /// </param>
    /// <param name="context">
    /// Context information.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="SerializationException">
    /// A deserialization error has occurred.
    /// </exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UABrowseArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key must match the name written in GetObjectData; a missing or null entry fails the
        // deserialization rather than leaving the field null.
        _browseParameters = info.GetObjectNotNull<UABrowseParameters>(nameof(BrowseParameters));
    }

    #endregion  // Construction

    #region Defaults

    /// <summary>
    /// Default value of the <see cref="BrowseParameters"/> property.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UABrowseParameters DefaultBrowseParameters
    {
        // Returns a new object on every read, so callers may change the result without altering
        // the default seen elsewhere. Comparisons against it therefore depend on value equality of
        // UABrowseParameters, not on reference identity.
        [ThrowsNothing]
        get { return new UABrowseParameters(); }
    }

    #endregion  // Defaults

    #region Operators

    /// <summary>
    /// Returns a value indicating whether two instances of <see cref="UABrowseArguments"/> are equal.
    /// </summary>
    /// <param name="left">
    /// Left-hand object.
    /// </param>
    /// <param name="right">
    /// Right-hand object.
    /// </param>
    /// <returns>
    /// A value indicating whether instances are equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UABrowseArguments left, [CanBeNull] UABrowseArguments right)
    {
        // Delegates to object.Equals, which handles two nulls as equal and one null as unequal
        // before calling the overridden Equals.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Returns a value indicating whether two instances of <see cref="UABrowseArguments"/> are not equal.
    /// </summary>
    /// <param name="left">
    /// Left-hand object.
    /// </param>
    /// <param name="right">
    /// Right-hand object.
    /// </param>
    /// <returns>
    /// A value indicating whether instances are not equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UABrowseArguments left, [CanBeNull] UABrowseArguments right)
    {
        // Goes through the same null handling as ==, so != is always the exact negation of ==.
        return !Equals(left, right);
    }

    #endregion  // Operators

    #region Public Properties

    /// <summary>
    /// Specifies which nodes will be returned.
    /// </summary>
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Specifies which nodes will be returned.")]
    [DisplayName("Browse Parameters")]
    public UABrowseParameters BrowseParameters
    {
        [ThrowsNothing]
        get { return _browseParameters; }
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Keeps the invariant that BrowseParameters is never null, on which Equals,
            // GetHashCode and serialization all depend without further checks.
            Always.RequiresNotNull(value, nameof(value));
            // The given object is stored as is, not copied, so later changes made by the caller to
            // it are seen through this instance.
            _browseParameters = value;
        }
    }

    #endregion  // Public Properties

    #region Public Methods

    /// <summary>
    /// Determines whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current instance.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the current instance is equal to the specified object;
    /// <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals([CanBeNull] object obj)
    {
        // A null argument is never equal; this also keeps the later GetType call from running on
        // null.
        if (obj == null)
            return false;

        // Shortcut for the same reference; also avoids the type check and field comparison.
        if (ReferenceEquals(this, obj))
            return true;

        // Exact type match is required, so an instance of a derived class never equals a base
        // instance even when all shared fields agree; this keeps Equals symmetric across the
        // hierarchy.
        if (obj.GetType() != GetType())
            return false;

        // The cast is safe here because the type check above has just shown obj has exactly this
        // runtime type.
        return Equals((UABrowseArguments)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// The hash code.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Multiplying the base hash by 397 before the XOR keeps the base fields and
        // BrowseParameters from cancelling each other when both hash to similar values. Any field
        // added to Equals must be folded in here too, or equal instances could hash differently.
        return base.GetHashCode()*397 ^ BrowseParameters.GetHashCode();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A copy of the current instance.
    /// </returns>
    /// <remarks>
    /// The method performs a deep clone of the instance.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMetho"),
    ThrowsNothing]
    public override object Clone()
    {
        // Returns a deep copy; changing the clone's BrowseParameters contents does not affect this
        // instance.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The object to be populated with serialization information.
    /// </param>
    /// <param name="context">
    /// Context information.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="SerializationException">
    /// A serialization error has occurred.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes"),
    SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMetho"),
    SuppressMessage("Microsoft.Usage", "CA2236:CallBaseClassMethodsOnISerializableTypes")]  // Does non-trivial work
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before delegating so a null info is reported against this method's own parameter
        // name.
        Always.RequiresNotNull(info, nameof(info));

        // You must explicitly delegate to the base class.
        base.GetObjectData(info, context);

        // Serialize all data members.
        info.AddValue(nameof(BrowseParameters), BrowseParameters);
    }

    #endregion  // Public Methods

    #region Private Properties

    /// <summary>
    /// String representation of this instance, for display purposes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrowseArguments.DisplayString
    {
        // COM clients get the same text as ToString.
        [ThrowsNothing]
        get { return ToString(); }
    }

    #endregion  // Private Properties

    #region Private Methods

    /// <summary>
    /// Sets the state property of the operation.
    /// </summary>
    /// <param name="state">
    /// Arbitrary information specified by the caller, associated with the operation.
    /// </param>
    [ThrowsNothing]
    void ComTypes._UABrowseArguments.SetState(object state)
    {
        // Explicit interface member for COM callers, forwarding to the inherited SetState.
        SetState(state);
    }

    /// <summary>
    /// Gets the <see cref="System.Type"/> instance for the current instance.
    /// </summary>
    /// <returns>
    /// <see cref="System.Type"/> instance for the current instance.
    /// </returns>
    Type ComTypes._UABrowseArguments.GetType()
    {
        // Exposes the runtime type to COM callers, for whom the inherited GetType is not reachable
        // through this interface.
        return GetType();
    }

    /// <summary>
    /// Determines whether the current instance of is equal to the specific instance.
    /// </summary>
    /// <param name="other">
    /// Another instance of <see cref="UABrowseArguments"/>.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the current instance is equal to <paramref name="other"/>;
    /// <see langword="false"/> otherwise.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="other"/> is <see langword="null"/>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UABrowseArguments other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Equality combines the base fields with BrowseParameters; both parts must match. The
        // argument must be non-null, which the public Equals(object) guarantees by its earlier
        // checks.
        return base.Equals(other) && BrowseParameters.Equals(other.BrowseParameters);
    }

    /// <summary>
    /// Reads an XML element.
    /// </summary>
    /// <param name="reader">
    /// XML reader to read from.
    /// </param>
    /// <exception cref="ArgumentException">
    /// <paramref name="reader"/> has a node type other than <see cref="XmlNodeType.Element"/>.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="reader"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// An error occurred (e.g. a deserialization error).
    /// </exception>
    /// <exception cref="XmlException">
    /// The XML is not well-formed.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Checked before the base call so a null reader is reported against this method's own
        // parameter name.
        Always.RequiresNotNull(reader, nameof(reader));

        // The base content must be read first, because the XML elements are written in
        // base-then-derived order by WriteXmlElement.
        base.ReadXmlElement(reader);
        // A missing element yields the default parameters, matching WriteXmlElement, which is
        // expected to omit the element when the value equals the default.
        BrowseParameters = reader.DeserializeWithDefault<UABrowseParameters>(nameof(BrowseParameters), XmlNs,
            DefaultBrowseParameters);
    }

    /// <summary>
    /// Writes the XML content of the element.
    /// </summary>
    /// <param name="writer">
    /// XML writer to write to.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="writer"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// An error occurred (e.g. a serialization error).
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Checked before the base call so a null writer is reported against this method's own
        // parameter name.
        Always.RequiresNotNull(writer, nameof(writer));

        // Base content is written before BrowseParameters; ReadXmlElement reads in this same
        // order, so the two must change together.
        base.WriteXmlElement(writer);
        // The default value is passed so the element can be left out when BrowseParameters equals
        // it; reading then restores the default.
        writer.SerializeWithDefault(nameof(BrowseParameters), XmlNs, BrowseParameters, DefaultBrowseParameters);
    }

    /// <summary>
    /// XML namespace for data contracts and serialization.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs
    {
        // Namespace used for both reading and writing BrowseParameters, so the two sides always
        // agree.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace<UABrowseArguments>(this); }
    }

    /// <summary>
    /// Creates a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A copy of the current instance.
    /// </returns>
    [NotNull, ThrowsNothing]
    private UABrowseArguments DeepClone()
    {
        // Goes through the copy constructor, which builds a new UABrowseParameters, so the clone
        // does not share its parameters with this instance.
        return new UABrowseArguments(this);
    }

    /// <summary>
    /// Asserts the general standard invariant that applies to all objects of this type.
    /// </summary>
    [ThrowsNothing, UsedImplicitly]
    [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification = "It's OK to have unused invariants.")]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Resets the value of the <see cref="BrowseParameters"/> property to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetBrowseParameters()
    {
        // A fresh UABrowseParameters is assigned on each reset, because DefaultBrowseParameters
        // builds a new object per read, so a reset instance never shares its parameters with any
        // other instance.
        BrowseParameters = DefaultBrowseParameters;
    }

    /// <summary>
    /// Determines whether the <see cref="BrowseParameters"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> if the property should be persisted; <see langword="false"/> otherwise.
    /// </returns>
    [ThrowsNothing]
    private bool ShouldSerializeBrowseParameters()
    {
        // Relies on the != operator of UABrowseParameters comparing by value; since the default is
        // a new object each time, a reference comparison would report every value as non-default
        // and always persist it.
        return BrowseParameters != DefaultBrowseParameters;
    }

    #endregion  // Private Methods

    #region Private Definitions

    /// <summary>
    /// Specifies which nodes will be returned.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UABrowseParameters _browseParameters;

    #endregion  // Private Definitions
}

}
