/*
 * Holds the per-instance settings of the Alarms&Events client component as two nested objects,
 * hold periods and a client mode, and announces the replacement of either through
 * INotifyPropertyChanged. The setters reject null and raise PropertyChanged on every assignment.
 * The Reset and ShouldSerialize pairs compare against each nested type's Default for designers.
 * XML reading and writing go through DeserializeWithDefault and SerializeWithDefault in a fixed
 * order. Clone builds a copy that owns its own nested objects and has no subscribers, and equality
 * and hashing come from the two nested objects.
 */
#pragma warning disable 1591


using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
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
using BriviNex.BaseLib.Xml;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
#region EasyAEInstanceParameters
/// <summary>
/// EasyAEClient component instance parameters.
/// </summary>
#region Used namespaces
#endregion
[Description("Contains parameters that influence the behavior of just this instance of the component.")]
[Designable]
#region ComVisible-related attributes
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEInstanceParameters))]
[ComVisible(true)]
[Guid("13EBB25A-6415-4DD7-9B2E-7780F84FA4E9")]
#endregion
#region Testing-related attributes
[Instances(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAEInstanceParameters))]
[KnownType(typeof(EasyAEClientHoldPeriods))]
[KnownType(typeof(EasyAEClientMode))]
[Tester(
	"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endregion

[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "We want _Source and _Handler to be visible only to improve Intellisense.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Serializable]
public sealed partial class EasyAEInstanceParameters : Parameters, BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEInstanceParameters, INotifyPropertyChanged
{

/// <summary>
/// Chains to the two-argument constructor with the Default of each nested type.
/// </summary>
public EasyAEInstanceParameters()
	: this(EasyAEClientMode.Default, EasyAEClientHoldPeriods.Default)
{
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
public EasyAEInstanceParameters([NotNull] EasyAEClientMode clientMode, [NotNull] EasyAEClientHoldPeriods holdPeriods)
{
	ContractUtils.RequiresNotNull(clientMode, "clientMode");
	ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");
	// Stores the given objects as they are, so the caller and this instance share them. The copy
	// constructor passes fresh copies instead.
	_mode = clientMode;
	_holdPeriods = holdPeriods;
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
public EasyAEInstanceParameters([NotNull] EasyAEInstanceParameters instanceParameters)
	: this(new EasyAEClientMode(instanceParameters.Mode), new EasyAEClientHoldPeriods(instanceParameters.HoldPeriods))
{
	// The initializer copies both nested objects through their copy constructors, so the new
	// instance does not share them with the source.
	ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
	Contract.Requires(instanceParameters.Mode != null);
}


/// <exclude/>
#region Used namespaces

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "The method is finalized.")]
#endregion
private EasyAEInstanceParameters([NotNull] SerializationInfo info, StreamingContext context)
	: base(info, context)
{
	ContractUtils.RequiresNotNull(info, "info");
}


[NotNull]
public static EasyAEInstanceParameters Default
{
	get
	{
		ContractUtils.EnsuresNotNullResult<EasyAEInstanceParameters>();
		
		// Each access returns a new instance built from the nested defaults.
		return new EasyAEInstanceParameters();
	}
}

public static bool operator ==([CanBeNull] EasyAEInstanceParameters left, [CanBeNull] EasyAEInstanceParameters right)
{
	// object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
	// Equals(object) on left.
	return object.Equals(left, right);
}

public static bool operator !=([CanBeNull] EasyAEInstanceParameters left, [CanBeNull] EasyAEInstanceParameters right)
{
	return !object.Equals(left, right);
}

#region Vanilla generation

/// <summary>
/// The HoldPeriods setter and the object invariant require this to be non-null.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private EasyAEClientHoldPeriods _holdPeriods;

[DataMember()]
#region Validation-related attributes
[Description("Specifies optimization parameters that reduce the load on the OPC server.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
#endregion
#region ValidValue-related attributes
[ValidValues(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientHoldPeriodsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ValidValues(typeof(EasyAEClientHoldPeriods))]
#endregion
#region Testing-related attributes
[ContractVerification(false)]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
#endregion
public EasyAEClientHoldPeriods HoldPeriods
{
	get
	{
		return _holdPeriods;
	}
	set
	{
		// Unlike the setters of EasyAEEngineParameters, this one raises PropertyChanged on every
		// assignment, even of the same object. CallerMemberName supplies "HoldPeriods" as the
		// name.
		ContractUtils.RequiresNotNull(value, "value");
		_holdPeriods = value;
		OnPropertyChanged();
	}
}

private void HoldPeriodsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
}
[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
private void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
{
	// Copying the delegate to a local means a subscriber removed between the null check and the
	// call cannot leave a null delegate to invoke.
	var handler = PropertyChanged;
	if (handler != null)
	{
		var eventArgs = new PropertyChangedEventArgs(propertyName);
		handler(this, eventArgs);
	}
}
/// <summary>
/// System.ComponentModel designers find Reset&lt;Property&gt; and ShouldSerialize&lt;Property&gt;
/// by name. This method backs the designer's reset command, and ShouldSerializeHoldPeriods lets the
/// designer skip persisting a value equal to the default.
/// </summary>
private void ResetHoldPeriods()
{
	HoldPeriods = EasyAEClientHoldPeriods.Default;
}

private bool ShouldSerializeHoldPeriods()
{
	// Uses the != operator of EasyAEClientHoldPeriods against a Default object, so the result
	// depends on how that type defines equality.
	return HoldPeriods != EasyAEClientHoldPeriods.Default;
}
#endregion

#region Vanilla generation

/// <summary>
/// The Mode setter and the object invariant require this to be non-null.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private EasyAEClientMode _mode;

[DataMember()]
#region Validation-related attributes
[Description("Specifies common parameters.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
#endregion
#region ValidValue-related attributes
[ValidValues(
	"BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEClientModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ValidValues(typeof(EasyAEClientMode))]
#endregion
#region Testing-related attributes
[InvalidValue((string)null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
#endregion
public EasyAEClientMode Mode
{
	get
	{
		return _mode;
	}
	set
	{
		// Follows the same rule as HoldPeriods: null is rejected and PropertyChanged always fires.
		ContractUtils.RequiresNotNull(value, "value");
		_mode = value;
		OnPropertyChanged();
	}
}

private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
}
private void ResetMode()
{
	// Designer reset counterpart of ResetHoldPeriods for Mode.
	Mode = EasyAEClientMode.Default;
}

private bool ShouldSerializeMode()
{
	// Uses the != operator of EasyAEClientMode against its Default, so the result depends on that
	// type's equality.
	return Mode != EasyAEClientMode.Default;
}
#endregion

public override bool Equals([CanBeNull] object obj)
{
	if (obj == null)
	{
		return false;
	}
	// Reference identity is a shortcut. Because the class is sealed, the type check that follows
	// admits only EasyAEInstanceParameters, so the cast cannot fail.
	if (ReferenceEquals(this, obj))
	{
		return true;
	}
	if (obj.GetType() != this.GetType())
	{
		return false;
	}
	return Equals((EasyAEInstanceParameters)obj);
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
public bool Equals([CanBeNull] EasyAEInstanceParameters other)
{
	if (other is null)
		return false;
	
	// Delegates to each nested type's Equals. Both properties are non-null by the invariant, so
	// this side makes no null check.
	return (
		HoldPeriods.Equals(other.HoldPeriods)
		&& Mode.Equals(other.Mode)
	);
}

public override int GetHashCode()
{
	unchecked
	{
		// We are assuming that HoldPeriods and Mode cannot be null based on the object invariant.
		int result = 0;
		// Starting from 0, the first step leaves just the HoldPeriods hash h1, and the second
		// gives (h1 * 397) ^ h2. The two hashes are therefore weighted differently, and swapping
		// them changes the result. unchecked lets the multiplication wrap instead of throwing.
		result = (result * 397) ^ HoldPeriods.GetHashCode();
		result = (result * 397) ^ Mode.GetHashCode();
		return result;
	}
}


#region Particular

/// <summary>
/// Resets all properties of this object.
/// </summary>
public void Reset()
{
	// Goes through the setters, so PropertyChanged is raised for HoldPeriods and then for Mode.
	HoldPeriods = EasyAEClientHoldPeriods.Default;
	Mode = EasyAEClientMode.Default;
}


/// <summary>
/// The clone gets its own copies of the hold periods and mode objects, and starts with no
/// PropertyChanged subscribers.
/// </summary>
public override object Clone()
{
	return DeepClone();
}
#endregion

#region Added by generator

// INotifyPropertyChanged.PropertyChanged
[field: NonSerialized]
[Description("Occurs when a property value changes.")]
public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
[SecurityCritical]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
{
	ContractUtils.RequiresNotNull(info, "info");
}



#region ComAlias

string BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEInstanceParameters.DisplayString
{
	get
	{
		// Gives COM callers the base ToString text through the interface.
		return base.ToString();
	}
}

#endregion


#region ComAlias

string BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEInstanceParameters.StandardName
{
	get
	{
		ContractUtils.EnsuresNotNullResult<string>();
		#pragma warning disable 612, 618
		// Forwards to the _Parameters interface implementation, with the obsolete-member warnings
		// 612 and 618 silenced for that access.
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

Type BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes._EasyAEInstanceParameters.GetType()
{
	// The unqualified call binds to object.GetType, not back to this explicit member, so it does
	// not recurse.
	return GetType();
}

#endregion

#pragma warning disable 612, 618

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
protected override void ReadXmlElement(XmlReader reader)
{
	NoContract.RequiresNotNull(reader, "reader");
	// Reads base content first, then HoldPeriods and Mode, in the same order WriteXmlElement
	// writes them. Assigning through the setters rejects null and raises PropertyChanged for each
	// property.
	base.ReadXmlElement(reader);
	HoldPeriods = reader.DeserializeWithDefault("HoldPeriods", XmlNs, EasyAEClientHoldPeriods.Default);
	Mode = reader.DeserializeWithDefault("Mode", XmlNs, EasyAEClientMode.Default);
}

[NotNull]
private string XmlNs
{
	get
	{
		ContractUtils.EnsuresNotNullResult<string>();
		// Both nested elements are read and written under the XML namespace of a default
		// EasyAEClientMode.
		var parameters = EasyAEClientMode.Default;
		return parameters.XmlNamespace;
	}
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The code has contracts.")]
protected override void WriteXmlElement(XmlWriter writer)
{
	NoContract.RequiresNotNull(writer, "writer");
	base.WriteXmlElement(writer);
	// The Default objects passed here match those given to DeserializeWithDefault in
	// ReadXmlElement.
	writer.SerializeWithDefault("HoldPeriods", XmlNs, HoldPeriods, EasyAEClientHoldPeriods.Default);
	writer.SerializeWithDefault("Mode", XmlNs, Mode, EasyAEClientMode.Default);
}



#endregion


[NotNull]
private EasyAEInstanceParameters DeepClone()
{
	ContractUtils.EnsuresNotNullResult<EasyAEInstanceParameters>();
	
	// MemberwiseClone copies references, so the nested objects and the PropertyChanged delegate
	// would otherwise be shared with the original.
	var clone = (EasyAEInstanceParameters)this.MemberwiseClone();
	// Fresh copies made through the copy constructors let the clone's nested objects change
	// without touching the original's.
	clone._holdPeriods = new EasyAEClientHoldPeriods(HoldPeriods);
	clone._mode = new EasyAEClientMode(Mode);
	// Clearing the event keeps the original's subscribers from being notified of changes made to
	// the clone.
	clone.PropertyChanged = null;
	return clone;
}


[ContractVerification(false)]
private bool HasHoldPeriods()
{
	return _holdPeriods != null;
}


[ContractVerification(false)]
private bool HasMode()
{
	return _mode != null;
}

// The Object Invariant Method is used by Code Contracts to define class invariants.
[ContractInvariantMethod]
[UsedImplicitly]
private void ObjectInvariant()
{
    // The same non-null rule the HoldPeriods and Mode setters enforce.
    Contract.Invariant(_holdPeriods != null);
    Contract.Invariant(_mode != null);
}

}
#endregion

}
