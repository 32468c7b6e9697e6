using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Widgets.Licensing
{

///
/// Common licensing helpers.
///
[ComVisible(false)]
public static class LicensingCommon
{
///
/// Makes a key into the licensing info dictionary.
///
/// License identifier.
/// Name of the license field.
/// The key, composed of the license identifier and the field name.
[NotNull]
public static string MakeLicenseInfoKey([NotNull] string licenseId, [NotNull] string fieldName)
{
Always.Requires(!string.IsNullOrEmpty(licenseId), nameof(licenseId));
Always.Requires(!string.IsNullOrEmpty(fieldName), nameof(fieldName));

// The dot separator ties this key format to the lookups in LicensingLicense. An id "A" and field
// "B" give "A.B".
return licenseId + "." + fieldName;
}
}

///
/// An instance of a license with run-time licensing capabilities.
///
[ComVisible(false)]
public class LicensingLicense : ParameterizedLicense
{

///
/// Constructor.
///
/// Licensing info dictionary,
/// License identifiers,
/// is not valid.
/// is not valid.
public LicensingLicense([NotNull] [ElementsCanBeNull] StringObjectDictionary licenseInfo, [NotNull] [ItemNotNull] IEnumerable<string> licenseIds)
{
// The dictionary and identifier sequence are stored as given, not copied. The identifiers are
// enumerated again on each cache miss.
StringObjectDictionary zLicenseInfo = licenseInfo;
IEnumerable<string> zLicenseIds = licenseIds;
Always.RequiresNotNull(zLicenseInfo, nameof(licenseInfo));
Always.RequiresNotNull(zLicenseIds, nameof(licenseIds));
this.LicenseInfo = zLicenseInfo;
this.LicenseIds = zLicenseIds;
}

///
/// Releases all resources used by this object.
///
public override void Dispose()
{
// No state is released here; the license only holds references.
GC.SuppressFinalize(this);
}

///
/// Gets license key.
///
[CanBeNull]
public override string LicenseKey => "DynamicLicense";

///
/// Gets specified maximum value of an unsigned 32-bit integer limited by the license.
///
/// Literal name of the field parameterizing the license.
/// Maximum value; uint.MaxValue if the license does not limit it.
public override uint GetMaximumUInt32Value(string fieldName)
{
string zFieldName = fieldName;
Always.RequiresNotNull(zFieldName, nameof(fieldName));

// One lock guards the cache for both lookup and insert, so two threads asking for the same field
// cannot both add it. Once a field is cached, later changes to LicenseInfo are never seen for it.
lock (_serialize)
{
// First, attempt to get value from the cache, to be fast...
if (!_maximumUInt32ValueDictionary.TryGetValueWithCheck(zFieldName, out uint result))
{
// If not found, first compute the value, and then cache it...
result = InternalGetMaximumUInt32Value(zFieldName);
// This is reached only after the lookup has missed under the same lock, so the key cannot already
// be present when it is added.
_maximumUInt32ValueDictionary.AddNew(zFieldName, result);
}
return result;
}
}

///
/// Determines whether the specified license option is allowed by the license.
///
/// Name of the option.
/// TRUE if allowed, FALSE otherwise.
public override bool IsOptionAllowed(string optionName)
{
string zOptionName = optionName;
Always.RequiresNotNull(zOptionName, nameof(optionName));

// An empty option name always counts as allowed. It is never cached and never checked against any
// license identifier.
if (zOptionName.IsEmpty())
return true;

lock (_serialize)
{
// First, attempt to get value from the cache, to be fast...
if (!_optionAllowedDictionary.TryGetValueWithCheck(zOptionName, out bool result))
{
// If not found, first compute the value, and then cache it...
result = InternalIsOptionAllowed(zOptionName);
// Both true and false results are cached, so a refused option stays refused for the lifetime of
// this license object.
_optionAllowedDictionary.AddNew(zOptionName, result);
}
return result;
}
}

///
/// License identifiers.
///
[NotNull]
private IEnumerable<string> LicenseIds { get; set; }

///
/// Collection of licensing info, where values are expected to be attainable by indices.
///
[ElementsCanBeNull]
[NotNull]
private StringObjectDictionary LicenseInfo { get; set; }

///
/// Computes the maximum value of the specified field over all license identifiers.
///
/// Literal name of the field parameterizing the license.
/// The largest value found; zero if none is found.
private uint InternalGetMaximumUInt32Value([NotNull] string fieldName)
{
// The search starts at 0, so a field that no license identifier defines yields 0, not
// uint.MaxValue. Entries whose value is not a boxed uint are skipped.
uint maximumValue = 0;
foreach (string licenseId in LicenseIds)
{
// The key is "<licenseId>.<fieldName>". For example, with ids A and B, A.MaxItems = 8 and
// B.MaxItems = 16, the result is 16.
if (LicenseInfo.TryGetValue(LicensingCommon.MakeLicenseInfoKey(licenseId, fieldName), out object value) && value is uint uintValue)
{
maximumValue = Math.Max(maximumValue, uintValue);
// No larger value can exist, so the remaining identifiers are not scanned.
if (maximumValue == uint.MaxValue)
break;
}
}
return maximumValue;
}

///
/// Determines whether the specified option is allowed by the option restrictions of any license identifier.
///
/// Name of the option.
/// TRUE if allowed, FALSE otherwise.
private bool InternalIsOptionAllowed([NotNull] string optionName)
{
foreach (string licenseId in LicenseIds)
{
// Each identifier's restrictions are read from "<licenseId>.OptionRestrictions". An option is
// allowed as soon as any single identifier permits it.
if (LicenseInfo.TryGetValue(LicensingCommon.MakeLicenseInfoKey(licenseId, "OptionRestrictions"), out object value))
{
// A value that is not a string array is treated as granting nothing for that identifier.
string[] optionRestrictions = value as string[];
if (optionRestrictions != null && TokenStrings.IsTokenAllowed(optionName, optionRestrictions))
return true;
}
}
return false;
}

/// Object invariant.
// ReSharper disable once UnusedMember.Local
[UsedImplicitly]
private void ObjectInvariant()
{

}

///
/// Cache of maximum values, by field name.
///
[NotNull]
private readonly Dictionary<string, uint> _maximumUInt32ValueDictionary = new Dictionary<string, uint>();

///
/// Cache of allowed options, by option name.
///
[NotNull]
private readonly Dictionary<string, bool> _optionAllowedDictionary = new Dictionary<string, bool>();

///
/// Synchronization object.
///
[NotNull]
private readonly object _serialize = new object();

}

}

namespace BriviNex.BaseLib.Widgets
{

///
/// A portable component.
///
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_Widget))]
[Guid("0E31D997-1975-4F28-BC3C-219C86B09D1D")]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("A portable component.")]
[DisplayName("Widget")]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Designable]
[ToolboxItem(false)]
[Instances("BriviNex.BaseLibFactory.Widgets.WidgetInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class Widget : Component, _Widget, ICloneable, ILicensingContextHolder, ISerializable, IServiceProvider, IXmlSerializable, IValueEquatable, IWidget
{

static Widget()
{
// This runs before any instance or static member of Widget is used.
Always.Initialize();
}

///
/// Constructor.
///
public Widget()
{
this._customReference = "";
this._serviceContainer = new ServiceContainer(this);
}

///
/// Constructor that adds the instance into the specified container.
///
/// The container to which add this instance.
/// if is a null reference.
public Widget([NotNull] IContainer container)
{
Always.RequiresNotNull(container, nameof(container));
this._customReference = "";
this._serviceContainer = new ServiceContainer(this);

// Add it to the container...
container.Add(this);
}

///
/// Constructor that duplicates the specified widget.
///
/// Widget to duplicate.
/// if is a null reference.
public Widget([NotNull] Widget widget)
{
Always.RequiresNotNull(widget, nameof(widget));
// Only CustomReference is copied. The copy gets its own empty service container and a new default
// licensing context, so services and context are not shared with the source.
this._customReference = widget.CustomReference;
this._serviceContainer = new ServiceContainer(this);
}

///
/// Constructor to support serialization.
///
/// Serialization information.
/// The context for deserialization.
/// is a null reference.
/// A required value was not found.
protected Widget([NotNull] SerializationInfo info, StreamingContext context)
{
Always.RequiresNotNull(info, nameof(info));
// A missing "CustomReference" entry throws, so a stream written without it cannot be read back.
this._customReference = info.GetStringNotNull("CustomReference");
this._serviceContainer = new ServiceContainer(this);
}

#region // ToString, _Widget methods

///
/// Gets textual representation of this instance.
///
[MustUseReturnValue]
public override string ToString()
{
return this.GetType().Name;
}

string _Widget.DisplayString
{
get { return this.ToString(); }
}

string _Widget.CustomReference
{
get { return CustomReference; }
// COM callers may pass null, which is stored as "" because the public setter rejects null.
set { CustomReference = value ?? ""; }
}

object _Widget.Clone()
{
return this.DeepClone();
}

object _Widget.GetServiceByName(string serviceTypeName)
{
// A null name from COM is passed on as "" so the lookup never receives null.
return this.GetServiceByName(serviceTypeName ?? "");
}

#endregion

///
/// Creates a new object that is a deep copy of the current instance.
///
/// A new object that is a deep copy of this instance.
public virtual object Clone()
{
return DeepClone();
}

#region // ILicensingContextHolder implementation

///
/// The licensing context of the widget (the same as through ILicensingContextHolder).
///
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[NotNull]
public LicensingContext Context
{
get { return ((ILicensingContextHolder)this).Context; }
set { ((ILicensingContextHolder)this).Context = value; }
}

[InvalidValue(null, typeof(ArgumentNullException))]
LicensingContext ILicensingContextHolder.Context
{
get { return this._licensingContext; }
set
{
Always.RequiresNotNull(value, nameof(value));
// Assigning the same reference returns early, so OnContextTypesChanged is raised only when the
// context actually changes.
if (this._licensingContext == value)
return;
this._licensingContext = value;
OnContextTypesChanged();
}
}

#endregion

#region // ISerializable implementation

///
/// Populates a with the data needed to serialize the target object.
///
/// A to populate with data.
/// The destination (see ) for this serialization.
/// is a null reference.
/// An element with the same key already exists in the info.
public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
{
Always.RequiresNotNull(info, nameof(info));
// The key must match the name read in the serialization constructor.
info.AddValue("CustomReference", CustomReference);
}

#endregion

///
/// Returns an object that represents a service provided by the or by its service container.
///
/// A that specifies the type of service to retrieve.
/// An implementing the requested service, if it could be found, or a null reference if it
/// could not be found.
/// is a null reference.
public virtual object GetService(Type serviceType)
{
Always.RequiresNotNull(serviceType, nameof(serviceType));

// Services answered by this component take precedence over those of the site provided by the base
// Component.
object service = InternalGetService(serviceType);
if (service != null)
return service;
// The service container uses this component as its parent provider, so a nested call skips it.
if (!_inServiceContainerLookup)
{
_inServiceContainerLookup = true;
try
{
service = _serviceContainer.GetService(serviceType);
}
finally
{
_inServiceContainerLookup = false;
}
if (service != null)
return service;
}
return base.GetService(serviceType);
}

#region // IXmlSerializable implementation

///
/// Returns the XSD schema for this class.
///
/// This member does not provide schema for the class.
///
/// A .
[ComVisible(false)]
public virtual XmlSchema GetSchema()
{
return null;
}

///
/// Reads the XML that represents the object instance, using the specified XML reader.
///
/// The XML reader.
///
/// This member only handles the XML for this class, not any of the base classes.
///
/// is a null reference.
/// The prefix value is not exactly matching any namespace.
/// The XML is not well-formed.
/// Invalid operation while reading XML.
[ComVisible(false)]
public virtual void ReadXml(XmlReader reader)
{
Always.RequiresNotNull(reader, nameof(reader));

reader.MoveToContent();
// The flag must be read before ReadStartElement, which moves past the start tag. For an empty
// element there is no end tag to read.
bool isEmptyElement = reader.IsEmptyElement;
reader.ReadStartElement();
if (!isEmptyElement)
{
ReadXmlElement(reader);
reader.ReadEndElement();
}
}

///
/// Writes the XML that represents the object instance, using the specified XML writer.
///
/// The XML writer.
///
/// This member only handles the XML for this class, not any of the base classes.
///
/// is a null reference.
/// An encoder fallback exception occurred during writing.
/// An invalid XML character is specified.
[ComVisible(false)]
public virtual void WriteXml(XmlWriter writer)
{
Always.RequiresNotNull(writer, nameof(writer));

WriteXmlElement(writer);
}

#endregion

#region // IValueEquatable implementation

public bool ValueEquals(object other)
{
if (other == null)
return false;
if (ReferenceEquals(this, other))
return true;
// Only the exact same runtime type can be equal, so a derived widget never equals a base widget
// with the same data.
if (other.GetType() != this.GetType())
return false;
return ValueEquals((Widget)other);
}

#endregion

#region // Pertinent properties

///
/// Gets or sets the custom reference.
///
[Browsable(false)]
[Category("[Advanced]")]
[DefaultValue("")]
[Description("Can be used to distinguish otherwise equal widgets.")]
[DisplayName("Custom Reference")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[InvalidValue(null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.ComponentModel.DataAnnotations.DisplayAttribute(ShortName = "Custom\nReference", AutoGenerateField=false)]
public string CustomReference
{
get { return this._customReference; }
set
{
Always.RequiresNotNull(value, nameof(value));
this._customReference = value;
}
}

#endregion

#region // Infrastructure

///
/// Gets a value indicating whether the component is disposed.
///
protected bool IsDisposed { get; private set; }

///
/// Gets the service container of this component.
///
/// The service container.
[NotNull]
protected ServiceContainer ServiceContainer
{
get { return _serviceContainer; }
}

///
/// Releases the unmanaged resources used by the and optionally releases the managed
/// resources.
///
/// true to release both managed and unmanaged resources; false to release only unmanaged resources.
protected override void Dispose(bool disposing)
{
// The flag is set first so that it already reads true while the container and base class are
// disposed.
this.IsDisposed = true;

if (disposing)
{
// Dispose of member data
_serviceContainer.Dispose();
}

base.Dispose(disposing);
}

///
/// Method called when contexts of widget licensable types change.
///
protected virtual void OnContextTypesChanged()
{
// User may override this
}

///
/// Reads the XML that represents the object instance, using the specified XML reader.
///
/// The XML reader.
///
/// This member only handles the element contents with regard to this class.
/// It is not supposed to read the starting or ending tag of the element that represents this class.
///
/// is a null reference.
/// The XML element being read is not available in the current XML namespace.
/// There was an error reading from the XML.
/// Invalid XML operation while reading the XML.
protected virtual void ReadXmlElement([NotNull] XmlReader reader)
{
Always.RequiresNotNull(reader, nameof(reader));

// A missing element leaves CustomReference as "", which matches what WriteXmlElement omits.
this.CustomReference = reader.ReadElementContentAsStringWithDefault("CustomReference", XmlNs, "");
}

///
/// Verifies that this object is logically equal to another widget of the same type.
///
/// The other widget to compare with.
/// True if this object is logically equal to ; false otherwise.
/// is a null reference.
protected bool ValueEquals([NotNull] Widget other)
{
Always.RequiresNotNull(other, nameof(other));
if (ReferenceEquals(other, this))
{
return true;
}
return CustomReference == other.CustomReference;
}

///
/// Writes the XML that represents the object instance, into the specified XML writer.
///
/// The XML writer.
///
/// This member only handles the element contents with regard to this class.
/// It is not supposed to write the starting or ending tag of the element that represents this class.
///
/// is a null reference.
/// An encoder fallback exception occurred during writing.
/// An invalid XML character is specified.
protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
{
Always.RequiresNotNull(writer, nameof(writer));

// The value "" is the default passed here. It pairs with the "" default used when reading.
writer.WriteElementStringWithDefault("CustomReference", XmlNs, CustomReference, "");
}

#endregion

#region // Private members

///
/// XML Namespace
///
[NotNull]
private string XmlNs
{
// The namespace is derived from the runtime type, so a derived class reads and writes its elements
// in its own namespace.
get { return ObjectUtilities.DataContractStaticNamespace(this); }
}

///
/// Custom reference string.
///
[NotNull]
private string _customReference;

///
/// Licensing context.
///
[NotNull]
private LicensingContext _licensingContext = new LicensingContext();

/// Creates a deep copy of this instance.
/// This method never throws exceptions.
[NotNull]
private Widget DeepClone()
{
// This always builds a Widget, not the runtime type, so a derived instance cloned through Clone
// loses its derived type and data.
return new Widget(this);
}

///
/// Services container.
///
[NotNull]
private readonly ServiceContainer _serviceContainer;

///
/// Whether the service container is currently being asked for a service on this thread.
///
[ThreadStatic]
private static bool _inServiceContainerLookup;

///
/// Returns an object that represents a service provided by this component.
///
/// A that specifies the type of service to retrieve.
/// An implementing the requested service, or a null reference.
[CanBeNull]
private object InternalGetService([NotNull] Type serviceType)
{
// return service object
if (serviceType == typeof(IDisposable))
return this;
// Returning this makes the licensing context reachable through GetService without a cast.
if (serviceType == typeof(ILicensingContextHolder))
return this;
return null;
}

/// Object invariant.
// ReSharper disable once UnusedMember.Local
[UsedImplicitly]
private void ObjectInvariant()
{

}

#endregion

Type _Widget.GetType()
{
return this.GetType();
}

}

}
