using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using ComInterop = BriviNex.BaseLib.ComInterop;


namespace BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.
/// </summary>
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._DAReadItemArguments))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("B5DACA52-2B85-4278-81BD-CA4F3386B4FF")]
[ComVisible(true)]
[Serializable]
[Description("Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.")]
[Designable]
[DisplayName("OPC-DA Read Item Arguments")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAReadItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[KnownType(typeof(DAReadParameters))]
[MembersFrom(typeof(ComTypes._DAItemArguments))]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class DAReadItemArguments : DAItemArguments, ComTypes._DAReadItemArguments
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For a description of initial property values, please refer to the corresponding properties.
    /// </para>
    /// </remarks>
    /// <seealso cref="ReadParameters"/>
    [ThrowsNothing]
    public DAReadItemArguments()
        : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultReadParameters, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class, using specified
    /// server and item descriptors.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor.
    /// </param>
    /// <param name="itemDescriptor">
    /// Item descriptor.
    /// </param>
    /// <remarks>
    /// <para>
    /// This constructor is provided as a convenience to easily convert descriptors to the itemArguments that use them.
    /// </para>
    /// <para>
    /// For a description of initial values of the remaining properties, please refer to the corresponding properties.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// <para>- or -</para>
    /// <para><paramref name="itemDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// </exception>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ReadParameters"/>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments(
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor)
        : this(
            Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
            DAReadParameters.Default
        )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor.
    /// </param>
    /// <param name="itemDescriptor">
    /// Item descriptor.
    /// </param>
    /// <param name="readParameters">
    /// Read parameters.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// <para>- or -</para>
    /// <para><paramref name="itemDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// <para>- or -</para>
    /// <para><paramref name="readParameters"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// </exception>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ReadParameters"/>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments(
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAReadParameters readParameters)
        : this(
            Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
            Always.PassThroughNonNull(readParameters, nameof(readParameters)),
            null
        )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor.
    /// </param>
    /// <param name="itemDescriptor">
    /// Item descriptor.
    /// </param>
    /// <param name="readParameters">
    /// Read parameters.
    /// </param>
    /// <param name="state">
    /// State of the item (i.e., user-supplied callback context).
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="serverDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// <para>- or -</para>
    /// <para><paramref name="itemDescriptor"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// <para>- or -</para>
    /// <para><paramref name="readParameters"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</para>
    /// </exception>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ServerDescriptor"/>
    /// <seealso cref="DAItemDescriptor"/>
    /// <seealso cref="ReadParameters"/>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments(
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DAItemDescriptor itemDescriptor,
        [NotNull] DAReadParameters readParameters,
        [CanBeNull] object state)
        : base(
            Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)),
            state
        )
    {
        // The base constructor never sees readParameters, so the null check happens here. The
        // setter checks again, but failing before assignment keeps the exception tied to the
        // constructor parameter name.
        Always.RequiresNotNull(readParameters, nameof(readParameters));

        ReadParameters = readParameters;
    }

    /// <summary>
    /// A simple convenience constructor. It may not set all properties.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public DAReadItemArguments(
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] ComInterop.VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int valueAge,
        [CanBeNull] object state)
        : this(
            new ServerDescriptor(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass))),
            new DAItemDescriptor(
                Always.PassThroughNonNull(itemId, nameof(itemId)),
                Always.PassThroughNonNull(dataType, nameof(dataType))),
            new DAReadParameters(valueAge),
            state
        )
    {
        // These checks run only after the chained constructor has already built the descriptors
        // and read parameters. An invalid dataType or valueAge is therefore rejected only after
        // those objects exist, and the instance is never returned to the caller.
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
    }

    /// <summary>
    /// A simple convenience constructor. It may not set all properties.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public DAReadItemArguments(
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [NotNull] ComInterop.VarType dataType,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
        : this(
            Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            Always.PassThroughNonNull(dataType, nameof(dataType)),
            valueAge,
            null
        )
    {
        // Runs after the six-argument constructor has finished, including its own validation of
        // the same values.
        DAUtilities.ValidateDataType(dataType, nameof(dataType));
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
    }

    /// <summary>
    /// A simple convenience constructor. It may not set all properties.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public DAReadItemArguments(
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string machineName,
        [NotNull] string serverClass,
        [NotNull] string itemId,
        [ValueLimits(-1, int.MaxValue)] int valueAge)
        : this(
            Always.PassThroughNonNull(machineName, nameof(machineName)),
            Always.PassThroughNonNull(serverClass, nameof(serverClass)),
            Always.PassThroughNonNull(itemId, nameof(itemId)),
            ComInterop.VarTypes.Empty,
            valueAge
        )
    {
        // Runs after the chained constructors, which pass VarTypes.Empty as the data type. Only
        // valueAge comes from the caller here.
        DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));
    }

    /// <summary>
    /// Construct from DAItemArguments.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments(
        [NotNull] DAItemArguments args
    )
        : this(Always.PassThroughNonNull(args, nameof(args)), DAReadParameters.Default)
    {
    }

    /// <summary>
    /// Construct from DAItemArguments.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments(
        [NotNull] DAItemArguments args,
        [NotNull] DAReadParameters readParameters
    )
        : this(
            new ServerDescriptor(Always.PassThroughNonNull(args, nameof(args)).ServerDescriptor),
            new DAItemDescriptor(Always.PassThroughNonNull(args, nameof(args)).ItemDescriptor),
            Always.PassThroughNonNull(readParameters, nameof(readParameters)),
            Always.PassThroughNonNull(args, nameof(args)).State
        )
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> from another instance of type <see cref="DAReadItemArguments"/>.
    /// </summary>
    /// <param name="args">
    /// The other instance to initialize from.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="args"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</exception>
    [Throws(typeof(ArgumentNullException))]
    public DAReadItemArguments([NotNull] DAReadItemArguments args)
        : base(Always.PassThroughNonNull(args, nameof(args)))
    {
        // The read parameters are copied rather than shared, so a clone made through DeepClone can
        // have its parameters changed without affecting the source instance. The descriptors and
        // state are copied by the base constructor.
        ReadParameters = new DAReadParameters(args.ReadParameters);
    }

    #region ' Construction and Destruction '

    /// <summary>
    /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class. Used by deserialization.
    /// </summary>
    /// <param name="info">
    /// The <see cref="System.Runtime.Serialization.SerializationInfo"/> object holding the serialized data for the object that is being deserialized.
    /// </param>
    /// <param name="context">
    /// Contextual information about the source or destination of the serialization.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">An error occurred while deserializing the object. The object is therefore in an undefined state, and its use will cause an exception to be thrown.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private DAReadItemArguments(
        [NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key must match the name written in GetObjectData. nameof(ReadParameters) produces
        // the same "ReadParameters" string, so renaming the property would break existing
        // serialized data unless both places are kept in step.
        ReadParameters = info.GetObjectNotNull<DAReadParameters>(nameof(ReadParameters));
    }

    #endregion

    #region ' Implementation '

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAReadParameters _readParameters;

    /// <summary>
    /// Gets or sets the read parameters.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Initially, it is set to an object with property values from <see cref="DAReadParameters.Default"/>.
    /// </para>
    /// </remarks>
    /// <value>
    /// Read parameters.
    /// </value>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</exception>
    [DataMember]
    [DisplayName("Read Parameters")]
    [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(DAReadParameters))]
    public DAReadParameters ReadParameters
    {
        [ThrowsNothing]
        get => _readParameters;
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _readParameters = value;
        }
    }

    [ThrowsNothing]
    private void ResetReadParameters()
    {
        // ResetReadParameters and ShouldSerializeReadParameters follow the System.ComponentModel
        // naming convention. Designers and property grids find them by name to offer "Reset" and
        // to decide whether to persist the value, so they are used even though nothing in this
        // file calls them.
        ReadParameters = DefaultReadParameters;
    }

    [ThrowsNothing]
    private bool ShouldSerializeReadParameters()
    {
        // Compares against the shared default instance with the DAReadParameters inequality
        // operator. The result therefore depends on how that type defines equality.
        return ReadParameters != DefaultReadParameters;
    }

    /// <summary>
    /// A static (Shared) copy of the <see cref="DAReadParameters.Default"/> instance.
    /// Ensures that an assembly that ever uses this instance, will get it clinched in.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAReadParameters DefaultReadParameters
    {
        [ThrowsNothing]
        get => DAReadParameters.Default;
    }

    /// <summary>
    /// Compares two <see cref="DAReadItemArguments"/> objects for equality.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] DAReadItemArguments itemArguments1,
                                   [CanBeNull] DAReadItemArguments itemArguments2)
    {
        // Covers both sides being null and the same instance. The next check then only has to
        // handle exactly one null.
        if (ReferenceEquals(itemArguments1, itemArguments2))
        {
            return true;
        }
        if (itemArguments1 is null
            || itemArguments2 is null)
        {
            return false;
        }
        // Dispatches to the typed Equals, so == and Equals(DAReadItemArguments) always agree.
        return itemArguments1.Equals(itemArguments2);
    }

    /// <summary>
    /// Compares two <see cref="DAReadItemArguments"/> objects for inequality.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] DAReadItemArguments itemArguments1,
                                   [CanBeNull] DAReadItemArguments itemArguments2)
    {
        // Defined through == so the two operators cannot drift apart.
        return !(itemArguments1 == itemArguments2);
    }

    /// <summary>
    /// Compares the current <see cref="DAReadItemArguments"/> with a specified <see cref="DAReadItemArguments"/> object for equality.
    /// </summary>
    [ThrowsNothing]
    public bool Equals([CanBeNull] DAReadItemArguments? other)
    {
        if (other is null)
        {
            return false;
        }
        // Instances are equal only if the base part matches and the read parameters compare equal
        // with their own == operator.
        return base.Equals(other) && other.ReadParameters == ReadParameters;
    }

    /// <summary>
    /// Compares the current <see cref="DAReadItemArguments"/> with a specified object for equality.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        // Requires the exact runtime type, so an object of any other type, even one that could be
        // converted, is never equal to this one.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }
        var c = (DAReadItemArguments)obj;
        return Equals(c);
    }

    /// <summary>
    /// Provides a hash function suitable for hashtables.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Combines the base hash with the read-parameters hash. Both inputs are parts that Equals
        // compares, so equal instances give equal hashes as long as those parts keep their own
        // Equals/GetHashCode contracts.
        return base.GetHashCode() ^ ReadParameters.GetHashCode();
    }

    /// <summary>
    /// Returns a String that represents the current <see cref="DAReadItemArguments"/> instance.
    /// </summary>
    [ThrowsNothing]
    public override string ToString()
    {
        return $"{base.ToString()}, {ReadParameters}";
    }

    /// <summary>
    /// Returns a deep clone of the object.
    /// </summary>
    /// <returns>
    /// A new instance of the object containing the same data.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Clone always returns a new instance built through the copy constructor.
        return DeepClone();
    }

    /// <summary>
    /// When overridden in a derived class, sets the specified serialization information object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The serialization information.
    /// </param>
    /// <param name="context">
    /// Contextual information about the source or destination of the serialization.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">An error occurred while serializing the object. The object is therefore in an undefined state, and its use will cause an exception to be thrown.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        // The base data has to be added before this level's entry. The deserialization constructor
        // reads the base part through the base constructor first as well.
        base.GetObjectData(info, context);

        // The key must stay equal to the one read in the deserialization constructor. The base
        // data is added first, so both levels share one SerializationInfo.
        info.AddValue("ReadParameters", ReadParameters);
    }

    /// <summary>
    /// Contains the string representation of the object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DAReadItemArguments.DisplayString
    {
        [ThrowsNothing]
        get => ToString();
    }

    /// <summary>
    /// Sets the state of the item (i.e., user-supplied callback context).
    /// </summary>
    /// <param name="state">
    /// The state object.
    /// </param>
    [ThrowsNothing]
    void ComTypes._DAReadItemArguments.SetState(object state)
    {
        // An explicit interface member forwarding to the base, so COM clients can set the state
        // through this class's default COM interface.
        base.SetState(state);
    }

    /// <summary>
    /// <b>Visual Basic:</b> Returns <see cref="Type"/> object with the same interfaces as are visible to COM.
    /// </summary>
    /// <returns>The type of this instance.</returns>
    Type ComTypes._DAReadItemArguments.GetType()
    {
        // Returns the runtime type of the instance. The explicit implementation keeps it separate
        // from object.GetType for .NET callers.
        return base.GetType();
    }

    /// <summary>
    /// An extension point. Reads XML fragment corresponding to the element.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(System.Xml.XmlException))]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        // The base elements are read first, so the reader is positioned at the ReadParameters
        // element afterwards. The order here must match the order in WriteXmlElement.
        base.ReadXmlElement(reader);

        // Used when the XML element has no ReadParameters element: the property falls back to
        // DefaultReadParameters instead of staying unset, so the non-null invariant still holds
        // after reading.
        ReadParameters = reader.DeserializeWithDefault<DAReadParameters>("ReadParameters", XmlNs,
            DefaultReadParameters);
    }

    /// <summary>
    /// An extension point. Writes XML fragment corresponding to the element.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        // Writes the base elements before ReadParameters, in the same order that ReadXmlElement
        // reads them.
        base.WriteXmlElement(writer);

        // Paired with the reader above. The element name "ReadParameters" and the XmlNs namespace
        // must match on both sides, or a round trip reads back the default instead of the written
        // value.
        writer.SerializeWithDefault<DAReadParameters>("ReadParameters", XmlNs,
            ReadParameters,
            DefaultReadParameters);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace(this);
    }

    /// <summary>
    /// Makes a deep clone of this object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private DAReadItemArguments DeepClone()
    {
        // The copy constructor copies the read parameters and passes the rest to the base copy
        // constructor.
        return new DAReadItemArguments(this);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
