/*
 * Holds two engine-wide settings of the Alarms&Events client on top of those kept by
 * EasyEngineParameters: a client LRU size and a maximum client age in milliseconds. Both setters
 * validate their value and raise PropertyChanged only when the value actually changes. The two
 * values travel through four paths that must stay in step: the copy constructor, the GetObjectData
 * and serialization-constructor pair, the WriteXmlElement and ReadXmlElement pair, and Equals with
 * GetHashCode. Adding a setting means extending each of these paths in the same order.
 */
#pragma warning disable 1591


using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using System.ServiceModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
#region EasyAEEngineParameters
/// <summary>
/// EasyAEEngine parameters.
/// </summary>
#region Used namespaces
#endregion
[Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
[Designable]
[MembersFrom(typeof(BriviNex.EasyOpc.Engine.ComTypes._EasyEngineParameters))]
#region ComVisible-related attributes
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEEngineParameters))]
[ComVisible(true)]
[Guid("89829C81-6CEA-4D98-A9DF-7AB8E0D723CA")]
#endregion
#region Testing-related attributes
[Instances(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAEEngineParameters))]
[Tester(
	"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endregion

[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "This is a generated code.")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "We want _Source and _Handler to be visible only to improve Intellisense.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Serializable]
public sealed class EasyAEEngineParameters : EasyEngineParameters, BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEEngineParameters
{

	/// <summary>
	/// The default value of <see cref="ClientLruSize"/> property.
	/// </summary>
	public const int DefaultClientLruSize = 200;
	/// <summary>
	/// Starts at 200. The ClientLruSize setter and the object invariant keep it at 1 or above.
	/// </summary>
	private int _clientLruSize = DefaultClientLruSize;

	/// <summary>
	/// The default value of <see cref="MaxClientAge"/> property.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge", Justification = "Lru is, in fact a proper word.")]
	public const int DefaultMaxClientAge = 5000;
	/// <summary>
	/// Starts at 5000, read as milliseconds according to the property description. It must pass
	/// TimeoutUtilities.IsValidTimeout.
	/// </summary>
	private int _maxClientAge = DefaultMaxClientAge;

/// <summary>
/// Leaves both fields at their initializer values, 200 and 5000.
/// </summary>
public EasyAEEngineParameters()
{
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
public EasyAEEngineParameters([NotNull] EasyEngineParameters engineParameters)
	: base(engineParameters)
{
	ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
public EasyAEEngineParameters([NotNull] EasyAEEngineParameters engineParameters)
	: this((EasyEngineParameters)engineParameters)
{
	ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
	// The cast in the initializer selects the base-class copy constructor rather than this one, so
	// the inherited settings are copied there and only the two AE fields are copied here.
	// Assigning the fields directly skips the setters, so no PropertyChanged is raised during
	// construction.
	_clientLruSize = engineParameters.ClientLruSize;
	_maxClientAge = engineParameters.MaxClientAge;
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
private EasyAEEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
	: base(info, context)
{
	ContractUtils.RequiresNotNull(info, "info");
	// Reads back the keys written by GetObjectData straight into the fields, bypassing setter
	// validation. The key strings must match those used there.
	_clientLruSize = info.GetInt32("ClientLruSize");
	_maxClientAge = info.GetInt32("MaxClientAge");
}


[NotNull]
public static EasyAEEngineParameters Default
{
	get
	{
		ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();
		
		// Returns a new instance on every access, so a caller can change the result without
		// affecting other callers or XmlNs, which also reads it.
		return new EasyAEEngineParameters();
	}
}

public static bool operator ==([CanBeNull] EasyAEEngineParameters engineParameters1, [CanBeNull] EasyAEEngineParameters engineParameters2)
{
	// The same reference, including two nulls, counts as equal. Exactly one null counts as
	// unequal. Otherwise the typed Equals compares the values.
	if (ReferenceEquals(engineParameters1, engineParameters2))
		return true;
	
	if ((engineParameters1 is null) || (engineParameters2 is null))
		return false;
	
	return engineParameters1.Equals(engineParameters2);
}

public static bool operator !=([CanBeNull] EasyAEEngineParameters engineParameters1, [CanBeNull] EasyAEEngineParameters engineParameters2)
{
	return !(engineParameters1 == engineParameters2);
}

[DataMember()]
[DefaultValue(5000)]
[Description("Maximum client age. Number of milliseconds.")]
#region Validation-related attributes
[Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
#endregion
#region Testing-related attributes
[InvalidValue(Int32.MinValue, typeof(ArgumentException))]
[InvalidValue(-4444, typeof(ArgumentException))]
[PropertyBehavior(true)]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Lru is, in fact a proper word.")]
[ValidValue(-1)]
[ValidValue(0)]
[ValidValue(1)]
[ValidValue(2222)]
[ValidValue(33333333)]
[ValidValue(Int32.MaxValue)]
#endregion
public int MaxClientAge
{
	set
	{
		// The test attributes above expect -1, 0 and Int32.MaxValue to be accepted, and -4444 and
		// Int32.MinValue to be rejected with the ArgumentException thrown here.
		if (!TimeoutUtilities.IsValidTimeout(value))
			throw new ArgumentException("The value is not a valid timeout.", nameof(value));
		
		// Validation runs before this check. Assigning the current value returns without raising
		// PropertyChanged, so setting 5000 on a default instance is silent.
		if (value == _maxClientAge)
			return;
		
		_maxClientAge = value;
		OnPropertyChanged(nameof(MaxClientAge));
	}
	get
	{
		return _maxClientAge;
	}
}

[DataMember()]
[DefaultValue(200)]
[Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
#region Testing-related attributes
[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
[InvalidValue(0, typeof(ArgumentOutOfRangeException))]
[PropertyBehavior(true)]
[ValidValue(1)]
[ValidValue(2222)]
[ValidValue(33333333)]
[ValidValue(Int32.MaxValue)]
#endregion
public int ClientLruSize
{
	set
	{
		// Zero and negative sizes are rejected. For example, 0 throws ArgumentOutOfRangeException
		// carrying the value, while 1 is the smallest size accepted.
		if (value < 1)
			throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be at least 1.");
		
		// As in MaxClientAge, assigning the current value raises no notification.
		if (value == _clientLruSize)
			return;
		
		_clientLruSize = value;
		OnPropertyChanged(nameof(ClientLruSize));
	}
	get
	{
		return _clientLruSize;
	}
}


[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
public void CopyTo([NotNull] EasyAEEngineParameters target)
{
	ContractUtils.RequiresNotNull(target, "target");
}


[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
public bool Equals([CanBeNull] EasyAEEngineParameters other)
{
	if (other is null)
		return false;
	
	// The base settings comparison and both AE fields must all match.
	return (
		base.Equals(other)
		 && (other.ClientLruSize == ClientLruSize)
		 && (other.MaxClientAge == MaxClientAge)
	);
}

public override bool Equals(object obj)
{
	if (obj is null)
		return false;
	
	// Requires the exact runtime type. Because the class is sealed, this admits only
	// EasyAEEngineParameters, so the cast below cannot fail.
	if (this.GetType() != obj.GetType())
		return false;
	
	return Equals((EasyAEEngineParameters)obj);
}

public override int GetHashCode()
{
	// XOR folds in the two ints, whose hash is their own value. With the defaults 200 and 5000,
	// the fields contribute 200 ^ 5000 = 4928 on top of the base hash. The hash follows the
	// current values, so it changes whenever a setter changes a field.
	int hashCode = base.GetHashCode();
	hashCode ^= ClientLruSize.GetHashCode();
	hashCode ^= MaxClientAge.GetHashCode();
	return hashCode;
}

public override object Clone()
{
	return DeepClone();
}


[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
[SecurityCritical]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
{
	ContractUtils.RequiresNotNull(info, "info");
	base.GetObjectData(info, context);
	// These key names form the contract with the serialization constructor, which reads them back
	// with GetInt32. The base data is written first.
	info.AddValue("ClientLruSize", _clientLruSize);
	info.AddValue("MaxClientAge", _maxClientAge);
}



#region ComAlias

string BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEEngineParameters.DisplayString
{
	get
	{
		// Gives COM callers the base ToString text through the interface.
		return base.ToString();
	}
}

#endregion


#region ComAlias

string BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEEngineParameters.StandardName
{
	get
	{
		ContractUtils.EnsuresNotNullResult<string>();
		#pragma warning disable 612, 618
		return ((_Parameters)this).StandardName;
		#pragma warning restore 612, 618
	}
	set
	{
		#pragma warning disable 612, 618
		((_Parameters)this).StandardName = value;
		#pragma warning restore 612, 618
	}
}

#endregion


#region ComAlias

Type BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEEngineParameters.GetType()
{
	// Inside an explicit interface implementation, the unqualified call binds to object.GetType
	// and not back to this member, so it does not recurse.
	return GetType();
}

#endregion

#pragma warning disable 612, 618

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
protected override void ReadXmlElement(XmlReader reader)
{
	NoContract.RequiresNotNull(reader, "reader");
	// Base elements are read first, then ClientLruSize and MaxClientAge, in the same order
	// WriteXmlElement writes them, as a forward-only XmlReader needs. Values pass through the
	// setters, so invalid content throws and changed values raise PropertyChanged.
	base.ReadXmlElement(reader);
	ClientLruSize = reader.ReadElementContentAsIntWithDefault("ClientLruSize", XmlNs, DefaultClientLruSize);
	MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs, DefaultMaxClientAge);
}

[NotNull]
private string XmlNs
{
	get
	{
		ContractUtils.EnsuresNotNullResult<string>();
		// Builds a new default instance on each access only to read its XmlNamespace, so reading
		// and writing both use the namespace of a default object.
		var parameters = EasyAEEngineParameters.Default;
		return parameters.XmlNamespace;
	}
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
protected override void WriteXmlElement(XmlWriter writer)
{
	NoContract.RequiresNotNull(writer, "writer");
	base.WriteXmlElement(writer);
	// Passes the same Default constants as ReadXmlElement, so both sides use the same fallback
	// values.
	writer.WriteElementStringAsIntWithDefault("ClientLruSize", XmlNs, ClientLruSize, DefaultClientLruSize);
	writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge, DefaultMaxClientAge);
}


#region Non-generated code follows
[NotNull]
private EasyAEEngineParameters DeepClone()
{
	ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();
	
	// MemberwiseClone makes a shallow copy. The two int fields are copied by value, so the clone's
	// LRU size and age can change independently of the original.
	return (EasyAEEngineParameters)this.MemberwiseClone();
}


// The Object Invariant Method is used by Code Contracts to define class invariants.
[ContractInvariantMethod]
[UsedImplicitly]
private void ObjectInvariant()
{
    // These two conditions are the setter checks of ClientLruSize and MaxClientAge. The copy and
    // serialization constructors assign the fields directly, so they rely on their sources already
    // holding valid values.
    Contract.Invariant(_clientLruSize >= 1);
    Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxClientAge));
}

#endregion
}

#endregion

}
