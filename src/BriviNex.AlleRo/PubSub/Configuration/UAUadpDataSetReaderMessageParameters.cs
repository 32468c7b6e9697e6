using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
/// <summary>
///    Represents UADP message mapping specific dataset reader parameters.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAUadpDataSetReaderMessageParameters))]
[Guid("0A8F0B9A-E56B-4F0D-81DE-880F561E2744")]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAUadpDataSetReaderMessageParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAUadpDataSetReaderMessageParametersExpertControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 1100)]
[Description("Represents UADP message mapping specific dataset reader parameters.")]
[DisplayName("OPC UA UADP DataSet Reader Message Parameters")]
[TypeConverter(typeof(ThisTypeConverter))]
[Designable]
public class UAUadpDataSetReaderMessageParameters : UADataSetReaderMessageParameters, _UAUadpDataSetReaderMessageParameters
{
	#region Private Types

	// ReSharper disable ClassWithVirtualMembersNeverInherited.Local
	// ReSharper disable ConvertToConstant.Local
	// ReSharper disable FieldCanBeMadeReadOnly.Local
	// ReSharper disable RedundantNameQualifier
	// ReSharper disable StringLiteralTypo
	// ReSharper disable UnusedMember.Local
	// ReSharper disable UnusedMethodReturnValue.Local
	// ReSharper disable UseStringInterpolation
	// ReSharper disable UseUTF8StringLiteral
	// ReSharper disable UseUtf8StringLiteral
	// ReSharper disable VirtualMemberCallInConstructor
	// ReSharper disable VirtualMemberCallInConstructor
	private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
	{
		/// <summary>
		/// The designer edits this type as an expandable object. The converter rebuilds it through
		/// the default constructor for code generation.
		/// </summary>
		public ThisTypeConverter() : base(new ExpandableObjectConverter(), typeof(UAUadpDataSetReaderMessageParameters))
		{
		}
	}
	// ReSharper restore UseUtf8StringLiteral
	// ReSharper restore UseUTF8StringLiteral
	// ReSharper restore UseStringInterpolation
	// ReSharper restore UnusedMethodReturnValue.Local
	// ReSharper restore UnusedMember.Local
	// ReSharper restore VirtualMemberCallInConstructor
	// ReSharper restore VirtualMemberCallInConstructor
	// ReSharper restore UnusedParameter.Local
	// ReSharper restore StringLiteralTypo
	// ReSharper restore RedundantNameQualifier
	// ReSharper restore FieldCanBeMadeReadOnly.Local
	// ReSharper restore ConvertToConstant.Local
	// ReSharper restore ClassWithVirtualMembersNeverInherited.Local

	#endregion

	#region Public Constructors

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	public UAUadpDataSetReaderMessageParameters()
	{
	}

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	/// <param name="groupVersionDateTime">The value for the <see cref="GroupVersionDateTime" /> property.</param>
	public UAUadpDataSetReaderMessageParameters(DateTime groupVersionDateTime)
	{
		// The value is checked before the assignment, so an unconvertible date/time fails here
		// under the parameter's own name.
		Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(groupVersionDateTime), nameof(groupVersionDateTime));

		GroupVersionDateTime = groupVersionDateTime;
	}

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	/// <param name="networkMessageNumber">The value for the <see cref="NetworkMessageNumber" /> property.</param>
	public UAUadpDataSetReaderMessageParameters(int networkMessageNumber) :
		this(networkMessageNumber, 0, 0)
	{
	}

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	/// <param name="networkMessageNumber">The value for the <see cref="NetworkMessageNumber" /> property.</param>
	/// <param name="dataSetOffset">The value for the <see cref="DataSetOffset" /> property.</param>
	public UAUadpDataSetReaderMessageParameters(int networkMessageNumber, int dataSetOffset) :
		this(networkMessageNumber, dataSetOffset, 0)
	{
	}

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	/// <param name="networkMessageNumber">The value for the <see cref="NetworkMessageNumber" /> property.</param>
	/// <param name="dataSetOffset">The value for the <see cref="DataSetOffset" /> property.</param>
	/// <param name="groupVersion">The value for the <see cref="GroupVersion" /> property.</param>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="networkMessageNumber"/> or <paramref name="dataSetOffset"/> is out of range.</exception>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public UAUadpDataSetReaderMessageParameters(
	  [ValueLimits(0, 65535)]
			int networkMessageNumber,
		[ValueLimits(0, 65535)]
			int dataSetOffset,
		[ValueLimits(0, UInt32.MaxValue)]
			long groupVersion)
	{
		Always.Requires<ArgumentOutOfRangeException>(networkMessageNumber >= 0 && networkMessageNumber <= 65535, nameof(networkMessageNumber));
		Always.Requires<ArgumentOutOfRangeException>(dataSetOffset >= 0 && dataSetOffset <= 65535, nameof(dataSetOffset));
		Always.Requires<ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(groupVersion), nameof(groupVersion));

		_dataSetOffset = dataSetOffset;
		_groupVersion = groupVersion;
		_networkMessageNumber = networkMessageNumber;
	}

	/// <summary>
	///    Creates a new instance of <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	/// <param name="networkMessageNumber">The value for the <see cref="NetworkMessageNumber" /> property.</param>
	/// <param name="dataSetOffset">The value for the <see cref="DataSetOffset" /> property.</param>
	/// <param name="groupVersionDateTime">The value for the <see cref="GroupVersionDateTime" /> property.</param>
	public UAUadpDataSetReaderMessageParameters(int networkMessageNumber, int dataSetOffset, DateTime groupVersionDateTime) :
		this(networkMessageNumber, dataSetOffset)
	{
		// The chained constructor has already set the offset and message number, with a group
		// version of 0. This assignment then replaces that 0 with the value converted from the
		// date/time.
		Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(groupVersionDateTime), nameof(groupVersionDateTime));

		GroupVersionDateTime = groupVersionDateTime;
	}

	/// <summary>
	///    Initializes a new instance of the <see cref="UAUadpDataSetReaderMessageParameters" /> class
	///    from an existing instance.
	/// </summary>
	/// <param name="uadpDataSetReaderMessageParameters">The existing instance to copy value from.</param>
	public UAUadpDataSetReaderMessageParameters([NotNull] UAUadpDataSetReaderMessageParameters uadpDataSetReaderMessageParameters) :
		base(Always.PassThroughNonNull(uadpDataSetReaderMessageParameters, nameof(uadpDataSetReaderMessageParameters)))
	{
		DataSetClassId = uadpDataSetReaderMessageParameters.DataSetClassId;
		DataSetMessageContentMask = uadpDataSetReaderMessageParameters.DataSetMessageContentMask;
		// The values are copied straight into the fields and skip the setters. The source instance
		// already passed the same range checks, so those checks are not repeated.
		_dataSetOffset = uadpDataSetReaderMessageParameters.DataSetOffset;
		_groupVersion = uadpDataSetReaderMessageParameters.GroupVersion;
		NetworkMessageContentMask = uadpDataSetReaderMessageParameters.NetworkMessageContentMask;
		_networkMessageNumber = uadpDataSetReaderMessageParameters.NetworkMessageNumber;
		_processingOffset = uadpDataSetReaderMessageParameters.ProcessingOffset;
		_publishingInterval = uadpDataSetReaderMessageParameters.PublishingInterval;
		_receiveOffset = uadpDataSetReaderMessageParameters.ReceiveOffset;
	}

	#endregion

	#region Public Properties

	/// <summary>
	///    Gets the default value of the <see cref="UAUadpDataSetReaderMessageParameters" /> class.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static UAUadpDataSetReaderMessageParameters Default
	{
		// A fresh instance is created on every access. Callers can change the returned object
		// without affecting any other user of Default.
		get { return new UAUadpDataSetReaderMessageParameters(); }
	}

	/// <summary>
	///    Returns a value indicating whether the two instances are equal.
	/// </summary>
	/// <param name="left">The instance that is on the left side of the equal sign.</param>
	/// <param name="right">The instance that is on the right side of the equal sign.</param>
	/// <returns><b>true</b> if the two instances are equal; otherwise, <b>false</b>.</returns>
	public static bool operator ==([CanBeNull] UAUadpDataSetReaderMessageParameters left, [CanBeNull] UAUadpDataSetReaderMessageParameters right)
	{
		return Equals(left, right);
	}

	/// <summary>
	///    Returns a value indicating whether the two instances are not equal.
	/// </summary>
	/// <param name="left">The instance that is on the left side of the not-equal sign.</param>
	/// <param name="right">The instance that is on the right side of the not-equal sign.</param>
	/// <returns><b>true</b> if the two instances are not equal; otherwise, <b>false</b>.</returns>
	public static bool operator !=([CanBeNull] UAUadpDataSetReaderMessageParameters left, [CanBeNull] UAUadpDataSetReaderMessageParameters right)
	{
		return !Equals(left, right);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static DateTime DefaultGroupVersionDateTime
	{
		// The null date/time is the designer's default for GroupVersionDateTime, and it
		// corresponds to a GroupVersion of 0.
		get { return UAVersionTimeUtilities.NullDateTime; }
	}

	/// <summary>
	///   Defines a dataset class related filter.
	/// </summary>
	/// <seealso cref="UAUadpDataSetClassFilterMessageMapping"/>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[Category("Filtering")]
	[PropertyBehavior(true)]
	[Description("Defines a dataset class related filter.")]
	[DisplayName("Dataset Class Id")]
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter(typeof(GuidConverter))]
	public Guid DataSetClassId { get; set; }

	/// <summary>
	///   Defines a dataset class related filter, expressed as a string.
	/// </summary>
	/// <seealso cref="UAUadpDataSetClassFilterMessageMapping"/>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(false)]
	[Category("[Derived]")]
	[Description("Defines a dataset class related filter, expressed as a string.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Dataset Class Id String")]
	[XmlIgnore]
	[DefaultValue("00000000-0000-0000-0000-000000000000")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[ValidValue("{00000000-0000-0000-0000-000000000000}")]
	[RefreshProperties(RefreshProperties.All)]
	[NotNull]
	public string DataSetClassIdString
	{
		[Pure]
		get { return DataSetClassId.ToString(); }
		// The text must parse as a Guid. A null value is rejected before parsing, and malformed
		// text makes Guid.Parse throw.
		set { DataSetClassId = Guid.Parse(Always.PassThroughNonNull(value, nameof(value))); }
	}

	/// <summary>
	///   Indicates the optional header fields included in the dataset messages.
	/// </summary>
	/// <seealso cref="UAUadpDataSetClassFilterMessageMapping"/>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Layout")]
	[Description("Indicates the optional header fields included in the dataset messages.")]
	[DisplayName("Dataset Message Content Mask")]
	[DefaultValue(UAUadpDataSetMessageContentMask.None)]
	[RefreshProperties(RefreshProperties.All)]
	public UAUadpDataSetMessageContentMask DataSetMessageContentMask { get; set; }

	/// <summary>
	///   Defines the offset for the dataset message inside the corresponding network message.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Layout")]
	[Description("Defines the offset for the dataset message inside the corresponding network message.")]
	[DisplayName("Dataset Offset")]
	[DefaultValue(0)]
	[RefreshProperties(RefreshProperties.All)]
	[ValueLimits(0, 65535)]
	public int DataSetOffset
	{
		get { return _dataSetOffset; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The offset must fit in 16 bits, from 0 to 65535 inclusive. The constructor applies
			// the same check.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
			_dataSetOffset = value;
		}
	}

	/// <summary>
	///   Defines the expected value in the group version field in the header of the network message.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Filtering")]
	[Description("Defines the expected value in the group version field in the header of the network message.")]
	[DisplayName("Group Version")]
	[DefaultValue(0L)]
	[RefreshProperties(RefreshProperties.All)]
	[ValueLimits(0L, UInt32.MaxValue)]
	public long GroupVersion
	{
		get { return _groupVersion; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// GroupVersion holds an unsigned 32-bit value, which is why it is stored as a long.
			Always.Requires< ArgumentOutOfRangeException>(UAVersionTimeUtilities.IsValid(value), nameof(value));
			_groupVersion = value;
		}
	}

	/// <summary>
	///   Defines the expected value in the group version field in the header of the network message, expressed as date/time.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("[Derived]")]
	[Description("Defines the expected value in the group version field in the header of the network message, expressed as date/time.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Group Version Date/Time")]
	[IgnoreDataMember]
	[XmlIgnore]
	[RefreshProperties(RefreshProperties.All)]
	public DateTime GroupVersionDateTime
	{
		// Nothing is stored as a date/time. The value is computed from _groupVersion on every
		// read, so it always agrees with GroupVersion and GroupVersionInt32.
		get { return UAVersionTimeUtilities.ToDateTime(_groupVersion); }
		set
		{
			// Only date/times that convert to a group version are accepted. The stored value is
			// always the converted long, and the getter converts it back.
			Always.Requires(UAVersionTimeUtilities.CanConvertFromDateTime(value), nameof(value));
			_groupVersion = UAVersionTimeUtilities.FromDateTime(value);
		}
	}

	/// <summary>
	///   Defines the expected value in the group version field in the header of the network message, as 32-bit signed integer.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Filtering")]
	[Browsable(false)]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("Defines the expected value in the group version field in the header of the network message, as 32-bit signed integer.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Group Version Int32")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[XmlIgnore]
	[DefaultValue(0)]
	[RefreshProperties(RefreshProperties.All)]
	[ValueLimits(0, Int32.MaxValue)]
	public int GroupVersionInt32
	{
		get
		{
			if (GroupVersion > Int32.MaxValue)
				throw new OverflowException().SetErrorId("BriviNex.{11FA4EE7}");
			// The check above guarantees the value fits, so the unchecked cast cannot wrap. For
			// example, a GroupVersion of 3000000000 is still valid for GroupVersion itself, but it
			// throws here instead of reading back as a negative number.
			return unchecked((int) _groupVersion);
		}
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Only the lower bound is checked here. Any non-negative int is also within the
			// GroupVersion range, and the GroupVersion setter applies its own validation as well.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
			GroupVersion = value;
		}
	}

	/// <summary>
	///   Indicates the optional header fields included in the received network messages.
	/// </summary>
	/// <seealso cref="UAUadpNetworkMessageContentMask"/>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Layout")]
	[Description("Indicates the optional header fields included in the received network messages.")]
	[DisplayName("Network Message Content Mask")]
	[DefaultValue(UAUadpNetworkMessageContentMask.None)]
	[RefreshProperties(RefreshProperties.All)]
	public UAUadpNetworkMessageContentMask NetworkMessageContentMask { get; set; }

	/// <summary>
	///   The number of the network message inside a publishing interval in which the dataset message is published.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Filtering")]
	[Description("The number of the network message inside a publishing interval in which the dataset message is published.")]
	[DisplayName("Network Message Number")]
	[DefaultValue(0)]
	[ValueLimits(0, 65535)]
	public int NetworkMessageNumber
	{
		get
		{
			return _networkMessageNumber;
		}
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The message number is limited to the 16-bit range from 0 to 65535. The constructor
			// applies the same check.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 65535, nameof(value));
			_networkMessageNumber = value;
		}
	}

	/// <summary>
	///   Defines the time in milliseconds for the offset in the publishing interval cycle when the received dataset must be processed by the application in the subscriber.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Timing")]
	[Description("Defines the time in milliseconds for the offset in the publishing interval cycle when the received dataset must be processed by the application in the subscriber.")]
	[DisplayName("Processing Offset")]
	[DefaultValue(0.0)]
	[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[UnitOfMeasure("ms")]
	[ValueLimits(0.0, Double.MaxValue)]
	public double ProcessingOffset
	{
		get { return _processingOffset; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// Zero is allowed and is the default. Negative offsets throw, while NaN is not caught
			// by this comparison-based check.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0.0, nameof(value));
			_processingOffset = value;
		}
	}

	/// <summary>
	///   Indicates the rate the publisher sends network messages related to the DataSet.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Timing")]
	[Description("Indicates the rate the publisher sends network messages related to the DataSet.")]
	[DisplayName("Publishing Interval")]
	[DefaultValue(0.0)]
	[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[ValueLimits(0.0, Double.MaxValue)]
	public double PublishingInterval
	{
		get { return _publishingInterval; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The interval must be non-negative. Zero is both the default and accepted.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0.0, nameof(value));
			_publishingInterval = value;
		}
	}

	/// <summary>
	///   Defines the time in milliseconds for the offset in the publishing interval cycle for the
	///   expected reception time of the network message for the dataset from the network.
	/// </summary>
	/// <version version="5.0.0">This property is new in version 5.0.</version>
	[PropertyBehavior(true)]
	[Category("Timing")]
	[Description("Defines the time in milliseconds for the offset in the publishing interval cycle for the expected reception time of the network message for the dataset from the network.")]
	[DisplayName("Receive Offset")]
	[DefaultValue(0.0)]
	[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[UnitOfMeasure("ms")]
	[ValueLimits(0.0, Double.MaxValue)]
	public double ReceiveOffset
	{
		get { return _receiveOffset; }
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// As with ProcessingOffset, only negative values are rejected.
			Always.Requires<ArgumentOutOfRangeException>(value >= 0.0, nameof(value));
			_receiveOffset = value;
		}
	}

	#endregion

	#region Overrides of Object

	/// <summary>
	///    Returns a value indicating whether this instance is equal to a specified object.
	/// </summary>
	/// <param name="obj">An object to compare with this object.</param>
	/// <returns><b>true</b> if <paramref name="obj" /> is an instance of <see cref="UAUadpDataSetReaderMessageParameters" />
	///    and equals the value of this instance; otherwise, <b>false</b>.</returns>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// Only an object of exactly the same runtime type can compare equal. A derived instance is
		// never equal to a base instance, so Equals stays symmetric when subclasses add fields.
		return obj.GetType() == GetType() && Equals((UAUadpDataSetReaderMessageParameters) obj);
	}

	/// <summary>
	///    Returns the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	public override int GetHashCode()
	{
		// Only the base hash and _networkMessageNumber feed the hash. Both take part in Equals, so
		// equal instances always share a hash. Unequal instances that differ only in other fields
		// simply collide.
		return (base.GetHashCode()*397) ^ _networkMessageNumber;
	}

	/// <summary>
	///    Converts the value of this instance to its equivalent string representation.
	/// </summary>
	/// <returns>The string representation of the value of this instance.</returns>
	public override string ToString()
	{
		// The display text covers only the two content masks and the offset. Instances that differ
		// in other fields can therefore show the same text.
		return $"({NetworkMessageContentMask}), ({DataSetMessageContentMask}), {DataSetOffset}";
	}

	#endregion

	#region Implementation of ICloneable

	/// <summary>
	///   Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of the current instance.</returns>
	public override Object Clone()
	{
		// Clone always returns a new independent instance made by the copy constructor.
		return DeepClone();
	}

	#endregion

	#region Explicit Implementation of _UAUadpDataSetReaderMessageParameters

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAUadpDataSetReaderMessageParameters.DisplayString
	{
		get { return ToString(); }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string _UAUadpDataSetReaderMessageParameters.StandardName
	{
		// The value is forwarded through the _Parameters interface, so this view and the base
		// implementation share a single StandardName.
		get { return ((_Parameters)this).StandardName; }
		set { ((_Parameters)this).StandardName = value; }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAUadpDataSetReaderMessageParameters.DataSetClassIdString
	{
		get { return DataSetClassIdString; }
		// Null from the COM interface is replaced before the setter runs, so the setter's null
		// check is never reached from this path.
		set { DataSetClassIdString = value ?? ""; }
	}

	#endregion

	#region Protected Overridden Methods

	/// <summary>
	///   Reads the value as an XML element with the specified reader.
	/// </summary>
	/// <param name="reader">XML reader.</param>
	protected override void ReadXmlElement(System.Xml.XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		// The base elements come first, both here and in WriteXmlElement, so the reader is
		// positioned past them before the elements of this class are read.
		base.ReadXmlElement(reader);

		// Elements are read one after another in this fixed sequence. Keep it identical to the
		// sequence in WriteXmlElement.
		DataSetClassId = reader.ReadElementContentAsGuidWithDefault("DataSetClassId", XmlNs, Guid.Empty);
		DataSetMessageContentMask = reader.ReadElementContentAsEnumWithDefault("DataSetMessageContentMask", XmlNs, UAUadpDataSetMessageContentMask.None);
		// Each value is assigned through its property setter, so XML input goes through the same
		// range checks as code does. Out-of-range content in the document throws instead of being
		// stored.
		DataSetOffset = reader.ReadElementContentAsIntWithDefault("DataSetOffset", XmlNs, 0);
		GroupVersion = reader.ReadElementContentAsLongWithDefault("GroupVersion", XmlNs, 0);
		NetworkMessageContentMask = reader.ReadElementContentAsEnumWithDefault("NetworkMessageContentMask", XmlNs, UAUadpNetworkMessageContentMask.None);
		NetworkMessageNumber = reader.ReadElementContentAsIntWithDefault("NetworkMessageNumber", XmlNs, 0);
		ProcessingOffset = reader.ReadElementContentAsDoubleWithDefault("ProcessingOffset", XmlNs, 0.0);
		PublishingInterval = reader.ReadElementContentAsDoubleWithDefault("PublishingInterval", XmlNs, 0.0);
		ReceiveOffset = reader.ReadElementContentAsDoubleWithDefault("ReceiveOffset", XmlNs, 0.0);
	}

	/// <summary>
	///   Converts the value to an XML element with the specified writer.
	/// </summary>
	/// <param name="writer">XML writer.</param>
	protected override void WriteXmlElement(System.Xml.XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		// The write sequence must match the read sequence in ReadXmlElement, including the base
		// elements written first.
		base.WriteXmlElement(writer);

		writer.WriteElementStringAsGuidWithDefault("DataSetClassId", XmlNs, DataSetClassId, Guid.Empty);
		writer.WriteElementStringAsEnumWithDefault("DataSetMessageContentMask", XmlNs, DataSetMessageContentMask, UAUadpDataSetMessageContentMask.None);
		writer.WriteElementStringAsIntWithDefault("DataSetOffset", XmlNs, DataSetOffset, 0);
		writer.WriteElementStringAsLongWithDefault("GroupVersion", XmlNs, GroupVersion, 0);
		writer.WriteElementStringAsEnumWithDefault("NetworkMessageContentMask", XmlNs, NetworkMessageContentMask, UAUadpNetworkMessageContentMask.None);
		writer.WriteElementStringAsIntWithDefault("NetworkMessageNumber", XmlNs, NetworkMessageNumber, 0);
		writer.WriteElementStringAsDoubleWithDefault("ProcessingOffset", XmlNs, ProcessingOffset, 0.0);
		writer.WriteElementStringAsDoubleWithDefault("PublishingInterval", XmlNs, PublishingInterval, 0.0);
		writer.WriteElementStringAsDoubleWithDefault("ReceiveOffset", XmlNs, ReceiveOffset, 0.0);
	}
	#endregion

	#region Private Methods

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		// The namespace comes from the data contract of this instance, so the element names are
		// qualified the same way on both read and write.
		get { return ObjectUtilities.DataContractStaticNamespace(this); }
	}

	[NotNull]
	private UAUadpDataSetReaderMessageParameters DeepClone()
	{
		// The copy constructor also copies the base class state through its base call.
		return new UAUadpDataSetReaderMessageParameters(this);
	}

	private bool Equals([NotNull] UAUadpDataSetReaderMessageParameters other)
	{
		// Every field of this class takes part in equality, together with the base state. A new
		// field must be added here and in the copy constructor, ReadXmlElement and
		// WriteXmlElement.
		return base.Equals(other) && DataSetClassId == other.DataSetClassId && DataSetMessageContentMask == other.DataSetMessageContentMask && _dataSetOffset == other._dataSetOffset && _groupVersion == other._groupVersion && NetworkMessageContentMask == other.NetworkMessageContentMask && _networkMessageNumber == other._networkMessageNumber && _processingOffset == other._processingOffset && _publishingInterval == other._publishingInterval && _receiveOffset == other._receiveOffset;
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// ReSharper disable ExpressionIsAlwaysNull
		BriviNex.BaseLib.Invariant.Require(DataSetClassId != null);
		// ReSharper restore ExpressionIsAlwaysNull
	}

	private void ResetDataSetClassId()
	{
		DataSetClassId = Guid.Empty;
	}

	private bool ShouldSerializeDataSetClassId()
	{
		// An empty Guid is the default, so it is neither persisted by the designer nor shown as
		// changed.
		return DataSetClassId != Guid.Empty;
	}

	private void ResetGroupVersionDateTime()
	{
		// Resetting the date/time view resets the underlying GroupVersion to 0.
		GroupVersion = 0;
	}

	private bool ShouldSerializeGroupVersionDateTime()
	{
		// The comparison goes through the date/time form, so the designer treats the property as
		// non-default exactly when the converted group version differs from the null date/time.
		return GroupVersionDateTime != DefaultGroupVersionDateTime;
	}

	#endregion

	#region Other _UAUadpDataSetReaderMessageParameters Members

	Type _UAUadpDataSetReaderMessageParameters.GetType()
	{
		// The COM interface exposes its own GetType, and this forwards it to the ordinary runtime
		// type.
		return base.GetType();
	}

	#endregion

	#region Private Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _dataSetOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long _groupVersion;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _networkMessageNumber;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _processingOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _publishingInterval;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _receiveOffset;

	#endregion
}
}
