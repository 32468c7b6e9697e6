using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// Contains parameters for <see cref="EasyDAClient"/> read operations.
/// </summary>
/// <remarks>
/// <para>
/// This strongly-typed, serializable object can be used to parametrize read operations.
/// </para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("7C5D5CC3-C969-4CCC-9CCD-96E0C9D1F293")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAReadParameters))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Contains parameters for OPC read operations, such as the data source or value age.")]
[BriviNex.BaseLib.Annotations.Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[KnownType(typeof(DADataSource))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(DAGroupParameters))]
public class DAReadParameters : Parameters, _DAReadParameters, ICloneable, INotifyPropertyChanged
{
	/// <summary>
	/// Default value of the DataSource property (<see cref="DADataSource.ByValueAge"/>).
	/// </summary>
	public const DADataSource DefaultDataSource = DADataSource.ByValueAge;

	/// <summary>
	/// Default value of the ValueAge property (1000 milliseconds).
	/// </summary>
	public const int DefaultValueAge = 1000;

	/// <summary>
	/// Creates a new instance.
	/// </summary>
	public DAReadParameters()
		: this(DefaultDataSource, DefaultValueAge)
	{
	}

	/// <summary>
	/// Creates a new instance with parameters copied from another instance.
	/// </summary>
	/// <param name="readParameters">
	/// Another instance of the <see cref="DAReadParameters"/> type.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public DAReadParameters([NotNull] DAReadParameters readParameters)
		: this(readParameters.DataSource, readParameters.ValueAge)
	{
		// The chained constructor has already copied both values and validated the age by the time
		// these checks run; they state the contract for callers and the contract tools.
		ContractUtils.RequiresNotNull(readParameters, "readParameters");
		Contract.Requires(DAUtilities.IsValidValueAge(readParameters.ValueAge));
	}

	/// <summary>
	/// Creates a new instance with the data source and value age specified.
	/// </summary>
	/// <param name="dataSource">
	/// Data source specifier. Can be either <see cref="DADataSource.ByValueAge"/> (default), <see cref="DADataSource.Cache"/> or
	/// <see cref="DADataSource.Device"/>.
	/// </param>
	/// <param name="valueAge">
	/// Value age you would like to obtain (in milliseconds). This is used only when the <paramref name="dataSource"/> is
	/// <see cref="DADataSource.Cache"/> or <see cref="DADataSource.ByValueAge"/>).
	/// </param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAReadParameters(DADataSource dataSource, int valueAge)
	{
		// Validation runs before any field is assigned, so an out-of-range age throws before any
		// state is set. The setters below raise PropertyChanged, but no handler can be attached
		// yet during construction.
		DAUtilities.ValidateValueAge(valueAge, "valueAge");
		DataSource = dataSource;
		ValueAge = valueAge;
	}

	/// <summary>
	/// Creates a new instance with the data source specified.
	/// </summary>
	/// <param name="dataSource">
	/// Data source specifier. Can be either <see cref="DADataSource.ByValueAge"/> (default), <see cref="DADataSource.Cache"/> or
	/// <see cref="DADataSource.Device"/>.
	/// </param>
	public DAReadParameters(DADataSource dataSource)
		: this(dataSource, DefaultValueAge)
	{
	}

	/// <summary>
	/// Creates a new instance with the value age specified.
	/// </summary>
	/// <param name="valueAge">
	/// Value age you would like to obtain (in milliseconds).
	/// </param>
	public DAReadParameters(int valueAge)
		: this(DefaultDataSource, valueAge)
	{
		DAUtilities.ValidateValueAge(valueAge, "valueAge");
	}


	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAReadParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		ContractUtils.RequiresNotNull(info, "info");
		_dataSource = (DADataSource) info.GetValue("DataSource", typeof(DADataSource));
		_valueAge = info.GetInt32("ValueAge");
	}


	/// <summary>
	/// Holds a read parameters instance that represents reading from cache.
	/// </summary>
	[NotNull]
	public static DAReadParameters CacheSource
	{
		// Each access builds a new instance, so a caller that changes the result never affects
		// other callers.
		get
		{
			ContractUtils.EnsuresNotNullResult<DAReadParameters>();
			return new DAReadParameters(DADataSource.Cache);
		}
	}

	/// <summary>
	/// Holds a default read parameters instance.
	/// </summary>
	[NotNull]
	public static DAReadParameters Default
	{
		// Each access builds a new instance. The literal 1000 matches DefaultValueAge and must be
		// kept equal to it.
		get
		{
			ContractUtils.EnsuresNotNullResult<DAReadParameters>();
			return new DAReadParameters(DADataSource.ByValueAge, 1000);
		}
	}

	/// <summary>
	/// Holds a read parameters instance that represents reading from device.
	/// </summary>
	[NotNull]
	public static DAReadParameters DeviceSource
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<DAReadParameters>();
			return new DAReadParameters(DADataSource.Device);
		}
	}


	/// <summary>
	/// Determines whether two instances are equal.
	/// </summary>
	/// <param name="left">
	/// The first instance to compare.
	/// </param>
	/// <param name="right">
	/// The second instance to compare.
	/// </param>
	/// <returns>
	/// True if both are null, or if their contents is equal.
	/// </returns>
	public static bool operator ==([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
	{
		// ReferenceEquals is used instead of == so the check does not recurse into this operator.
		// Two nulls compare equal here.
		if (ReferenceEquals(left, right))
			return true;
		// Exactly one null gives false, which also guarantees left is non-null for the Equals call
		// below.
		if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
			return false;
		return left.Equals(right);
	}

	/// <summary>
	/// Determines whether two instances are not equal.
	/// </summary>
	/// <param name="left">
	/// The first instance to compare.
	/// </param>
	/// <param name="right">
	/// The second instance to compare.
	/// </param>
	/// <returns>
	/// True if the instances are not equal.
	/// </returns>
	public static bool operator !=([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
	{
		// Defined through == so the two operators can never disagree.
		return !(left == right);
	}


	/// <summary>
	/// The data source for OPC reads (from device, from OPC cache, or dynamically determined).
	/// </summary>
	/// <seealso cref="DADataSource" qualify="true"/>
	[DataMember]
	[DefaultValue(DefaultDataSource)]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[Description("The data source for OPC reads (from device, from OPC cache, or dynamically determined).")]
	[ValidValue(DADataSource.ByValueAge)]
	[ValidValue(DADataSource.Cache)]
	[ValidValue(DADataSource.Device)]
	public DADataSource DataSource
	{
		get { return _dataSource; }
		set
		{
			var oldValue = _dataSource;
			_dataSource = value;
			// The comparison runs after the assignment, so PropertyChanged fires only on a real
			// change. Assigning the current value is silent.
			if (DataSource != oldValue)
			{
				OnPropertyChanged();
			}
		}
	}

	/// <summary>
	/// Determines the age of value you would like to obtain (in milliseconds).
	/// </summary>
	/// <value>
	/// The value age to use when getting from a cache, in milliseconds.
	/// Must be within the range 0 to 2147483647 (<see cref="DAUtilities.MaximumValueAge"/>).
	/// If zero, the current device value is read. If 2147483647 (<see cref="DAUtilities.MaximumValueAge"/>),
	/// the last cached value is returned, regardless of its age.
	/// </value>
	/// <remarks>
	/// <para>
	/// When the <see cref="BriviNex.EasyOpc.DataAccess.DADataSource" qualify="true"/> property is <see cref="DADataSource.ByValueAge" qualify="true"/>,
	/// this property determines wheter cache or device is used for each item.
	/// </para>
	/// <para>
	/// When the <see cref="BriviNex.EasyOpc.DataAccess.DADataSource" qualify="true"/> property is <see cref="DADataSource.Cache" qualify="true"/>,
	/// this property determines the maximum accepted age of cached values.
	/// </para>
	/// <para>
	/// When the <see cref="BriviNex.EasyOpc.DataAccess.DADataSource" qualify="true"/> property is <see cref="DADataSource.Device" qualify="true"/>,
	/// this property is irrelevant (and also, is not accessible from automation).
	/// </para>
	/// </remarks>
	[DataMember]
	[DefaultValue(DefaultValueAge)]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[Description("Determines the age of value you would like to obtain (in milliseconds).")]
	[Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
	[ValidValue(-1)]
	[ValidValue(0)]
	[ValidValue(1)]
	[ValidValue(2222)]
	[ValidValue(33333333)]
	[ValidValue(2147483647)]
	[InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	public int ValueAge
	{
		get { return _valueAge; }
		set
		{
			var oldValue = _valueAge;
			_valueAge = value;
			// Fires only on a real change, as in DataSource. The setter itself does no range
			// check.
			if (ValueAge != oldValue)
			{
				OnPropertyChanged();
			}
		}
	}


	/// <summary>
	/// Implicit conversion operator.
	/// </summary>
	/// <param name="dataSource">
	/// An instance of <see cref="DADataSource" qualify="true"/> that is used to parametrize implicit conversion.
	/// </param>
	/// <returns>
	/// An instance of <see cref="DAReadParameters" qualify="true"/> that has the <paramref name="dataSource"/> data.
	/// </returns>
	[NotNull]
	public static implicit operator DAReadParameters(DADataSource dataSource)
	{
		ContractUtils.EnsuresNotNullResult<DAReadParameters>();
		return new DAReadParameters(dataSource);
	}

	/// <summary>
	/// Implicit conversion operator.
	/// </summary>
	/// <param name="valueAge">
	/// An <see cref="Int32" qualify="true"/> that is used as <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.ValueAge" qualify="true"/>
	/// in the result.
	/// </param>
	/// <returns>
	/// An instance of <see cref="DAReadParameters" qualify="true"/> that has the <paramref name="valueAge"/> as
	/// <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.ValueAge" qualify="true"/>.
	/// Its <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.DataSource" qualify="true"/> is set
	/// to <see cref="BriviNex.EasyOpc.DataAccess.DADataSource.ByValueAge" qualify="true"/>.
	/// </returns>
	[NotNull]
	public static implicit operator DAReadParameters(int valueAge)
	{
		// The age is checked before anything is constructed. An out-of-range value throws from the
		// conversion itself, not from a constructor deeper in the call.
		DAUtilities.ValidateValueAge(valueAge, "valueAge");
		ContractUtils.EnsuresNotNullResult<DAReadParameters>();
		return new DAReadParameters(valueAge);
	}

	/// <summary>
	/// Conversion operator.
	/// </summary>
	/// <param name="dataSource">
	/// An instance of <see cref="DADataSource" qualify="true"/> that is used to parametrize conversion.
	/// </param>
	/// <returns>
	/// An instance of <see cref="DAReadParameters" qualify="true"/> that has the <paramref name="dataSource"/> data.
	/// </returns>
	[NotNull]
	[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
	public static DAReadParameters FromDADataSource(DADataSource dataSource)
	{
		ContractUtils.EnsuresNotNullResult<DAReadParameters>();
		return new DAReadParameters(dataSource);
	}

	/// <summary>
	/// Conversion operator.
	/// </summary>
	/// <param name="valueAge">
	/// An <see cref="Int32" qualify="true"/> that is used as <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.ValueAge" qualify="true"/>
	/// in the result.
	/// </param>
	/// <returns>
	/// An instance of <see cref="DAReadParameters" qualify="true"/> that has the <paramref name="valueAge"/> as
	/// <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.ValueAge" qualify="true"/>.
	/// Its <see cref="BriviNex.EasyOpc.DataAccess.DAReadParameters.DataSource" qualify="true"/> is set
	/// to <see cref="BriviNex.EasyOpc.DataAccess.DADataSource.ByValueAge" qualify="true"/>.
	/// </returns>
	[NotNull]
	[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
	public static DAReadParameters FromInt32(int valueAge)
	{
		// Same rule as the implicit int conversion, exposed as a named method for callers that
		// cannot use operators.
		DAUtilities.ValidateValueAge(valueAge, "valueAge");
		ContractUtils.EnsuresNotNullResult<DAReadParameters>();
		return new DAReadParameters(valueAge);
	}

	/// <summary>
	/// Copies all the properties and arrays (but not the name) of this instance to another instance.
	/// </summary>
	/// <param name="target">
	/// Target instance to copy the properties and arrays to.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public void CopyTo([NotNull] DAReadParameters target)
	{
		// The target's fields are written directly, bypassing the setters, so the target raises no
		// PropertyChanged. The name is not copied.
		ContractUtils.RequiresNotNull(target, "target");
		target._dataSource = _dataSource;
		target._valueAge = _valueAge;
	}

	/// <summary>
	/// Checks equality of contents of this instance with another instance.
	/// </summary>
	/// <param name="obj">
	/// Object to compare this instance with.
	/// </param>
	/// <returns>
	/// True if the contents is equal.
	/// </returns>
	/// <remarks>
	/// The names are not compared, just all other (core) data.
	/// </remarks>
	/// <seealso cref="IDataContent.IsEquivalentTo" qualify="true"/>
	public override bool Equals(object obj)
	{
		// Types must match exactly, so an instance of a derived type never equals a base instance.
		// This keeps Equals symmetric.
		if (obj == null || GetType() != obj.GetType())
			return false;
		var other = (DAReadParameters) obj;
		return Equals(other);
	}

	/// <summary>
	/// Compares this instance to another instance.
	/// </summary>
	/// <param name="other">
	/// Object to compare this instance with.
	/// </param>
	/// <returns>
	/// True if the two objects are equal.
	/// </returns>
	/// <remarks>
	/// The names are not compared, just all other (core) data.
	/// </remarks>
	[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected bool Equals([NotNull] DAReadParameters other)
	{
		ContractUtils.RequiresNotNull(other, "other");
		// Only DataSource and ValueAge take part. Keep this list in step with GetHashCode, CopyTo
		// and serialization when fields are added.
		return DataSource == other.DataSource && ValueAge == other.ValueAge;
	}

	/// <summary>
	/// Returns hashcode for this instance.
	/// </summary>
	/// <returns>
	/// Hashcode.
	/// </returns>
	/// <remarks>
	/// The name of the type is not used in calculation of hashcode.
	/// </remarks>
	public override int GetHashCode()
	{
		// Uses the same two fields as Equals, so equal instances hash alike. An Int32 hashes to
		// itself, so a ValueAge of 1000 contributes 1000. The trailing "^ 0" leaves the result
		// unchanged.
		return DataSource.GetHashCode()
		       ^ ValueAge.GetHashCode()
		       ^ 0
			;
	}

	/// <summary>
	/// Returns a string in the canonical syntax format.
	/// </summary>
	/// <returns>
	/// The string in the canonical syntax.
	/// </returns>
	[NotNull]
	public override string ToString()
	{
		// The age is shown only for ByValueAge. For example, ByValueAge with 1000 gives
		// "ByValueAge(1000 ms)", while Cache with 500 gives just "Cache".
		string formatString = (DataSource == DADataSource.ByValueAge) ? "{0}({1} ms)" : "{0}";
		return String.Format(CultureInfo.CurrentCulture, formatString, DataSource, ValueAge);
	}

	#region ICloneable Members

	object ICloneable.Clone()
	{
		// Explicit implementation keeps the object-typed Clone off the public surface. The copy is
		// built by the copy constructor, so event subscribers are not carried over.
		return Clone();
	}

	#endregion


	#region INotifyPropertyChanged Members

	// NonSerialized on the backing field keeps subscribers, and the objects they point to, out of
	// binary serialization.
	[field: NonSerialized]
	[Browsable(false)]
	public event PropertyChangedEventHandler PropertyChanged;

	#endregion

	/// <summary>
	/// Provides <see cref="SerializationInfo"/> that contains all the information required to serialize this instance.
	/// </summary>
	/// <param name="info">
	/// Serialization information.
	/// </param>
	/// <param name="context">
	/// Context.
	/// </param>
	[SecurityCritical]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		NoContract.RequiresNotNull(info, "info");
		// The base data is written first. The key names "DataSource" and "ValueAge" are part of
		// the stored format and must not change.
		base.GetObjectData(info, context);
		info.AddValue("DataSource", DataSource);
		info.AddValue("ValueAge", ValueAge);
	}


	#region _DAReadParameters Members (in addition to _Parameters Members)

	void _DAReadParameters.CopyTo(object target)
	{
		// A non-null target of another type throws InvalidCastException here. A null target
		// reaches the null check in CopyTo.
		CopyTo((DAReadParameters) target);
	}

	string _DAReadParameters.DisplayString
	{
		get { return ToString(); }
	}

	string _DAReadParameters.StandardName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			// Forwards to the _Parameters implementation, so both COM interfaces read and write
			// the same name.
			return ((_Parameters)this).StandardName;
		}
		set { ((_Parameters)this).StandardName = value; }
	}

	#endregion

	/// <summary>
	/// Raises the <see cref="PropertyChanged"/> event.
	/// </summary>
	/// <param name="propertyName">
	/// Name of the property.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
	protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
	{
		// The null-conditional reads the delegate once. With no subscribers, nothing is raised.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Reads the parameters from XML.
	/// </summary>
	/// <param name="reader">
	/// XML reader positioned on the appropriate element.
	/// </param>
	/// <remarks>
	/// This method is mainly intended for deserialization.
	/// </remarks>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");
		// The base content is read first, then DataSource and ValueAge, in the same order
		// WriteXmlElement emits them. The defaults passed here must match those the writer passes.
		// Values go through the setters, so subscribers are notified.
		base.ReadXmlElement(reader);
		DataSource = reader.ReadElementContentAsEnumWithDefault<DADataSource>("DataSource", XmlNs, DADataSource.ByValueAge);
		ValueAge = reader.ReadElementContentAsIntWithDefault("ValueAge", XmlNs, DefaultValueAge);
	}

	/// <summary>
	/// Writes the parameters to XML.
	/// </summary>
	/// <param name="writer">
	/// XML writer.
	/// </param>
	/// <remarks>
	/// This method is mainly intended for serialization.
	/// </remarks>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		NoContract.RequiresNotNull(writer, "writer");
		base.WriteXmlElement(writer);
		// The enum and int defaults mirror those in ReadXmlElement. Change both together or
		// round-trips will differ.
		writer.WriteElementStringAsEnumWithDefault("DataSource", XmlNs, DataSource, DADataSource.ByValueAge);
		writer.WriteElementStringAsIntWithDefault("ValueAge", XmlNs, ValueAge, DefaultValueAge);
	}

	[NotNull]
	private string XmlNs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			// Both XML methods use this one namespace, so the elements read back must carry it.
			return ClassicAccessConstants.XmlDaNs;
		}
	}


	[NotNull]
	private DAReadParameters Clone()
	{
		ContractUtils.EnsuresNotNullResult<DAReadParameters>();
		return new DAReadParameters(this);
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Holds the ValueAge range rule checked by DAUtilities.IsValidValueAge, which every
		// constructor and conversion enforces on entry.
		Contract.Invariant(DAUtilities.IsValidValueAge(_valueAge));
	}


	// Hidden from the debugger, which shows the DataSource property instead.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DADataSource _dataSource;

	private int _valueAge;


	Type _DAReadParameters.GetType()
	{
		// base.GetType reaches object.GetType, which returns the runtime type, so COM clients see
		// the actual class.
		return base.GetType();
	}

}


}
