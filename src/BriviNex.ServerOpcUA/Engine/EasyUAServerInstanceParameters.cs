using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Represents a nested component parameters for the EasyUAServer component.
/// </summary>
/// <completionlist cref="EasyUAServerInstanceParameters"/>
[Description("Contains parameters that influence the behavior of just this instance of the OPC-UA Server component.")]
[Designable]
[DisplayName("AlleRo Server Instance Parameters")]
[ExceptionContractAnnotation(true)]
[ComVisible(false)]
[CLSCompliant(true)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ClassInterface(ClassInterfaceType.None)] // BL0009 "Add interface, instead"
[Guid("08CB5D4D-4667-494D-B3DF-E2F3BBC6EC78")] // BL0021 "Specify IID when adding ComVisible attribute.
public sealed partial class EasyUAServerInstanceParameters : ComponentParameters
{
	/// <summary>
	/// Initializes a new instance of the <see cref="EasyUAServerInstanceParameters"/> class with default content.
	/// </summary>
	[ThrowsNothing]
	public EasyUAServerInstanceParameters() : base(true)
	{
		// Nothing here
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="EasyUAServerInstanceParameters"/> class as a clone of other instance.
	/// </summary>
	/// <param name="instanceParameters">The other instance to clone.</param>
	[Throws(typeof(ArgumentNullException))]
	public EasyUAServerInstanceParameters([NotNull] EasyUAServerInstanceParameters instanceParameters) :
		base((ComponentParameters) Always.PassThroughNonNull(instanceParameters, nameof(instanceParameters)))
	{
		// ReSharper disable once JoinNullCheckWithUsage
		Always.RequiresNotNull(instanceParameters, nameof(instanceParameters));
		// Assigned to the field directly, which skips the setter's check; the source value already
		// passed that check when it was set.
		_minimumSamplingInterval = instanceParameters.MinimumSamplingInterval;
		ParallelPolling = instanceParameters.ParallelPolling;
		RestrictDiagnosticsVisibility = instanceParameters.RestrictDiagnosticsVisibility;
	}

	/// <summary>
	/// Lets internal callers choose whether plugin collections are created, while the public
	/// constructor always passes true.
	/// </summary>
	[ThrowsNothing]
	internal EasyUAServerInstanceParameters(bool withPlugins) :
		base(withPlugins)
	{
		// Nothing here
	}

	/// <summary>
	/// Initializes a new instance of the EasyUAServerInstanceParameters class with serialized content.
	/// </summary>
	/// <param name="info">The serialization information containing the content to deserialized.</param>
	/// <param name="context">The streaming context.</param>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	private EasyUAServerInstanceParameters([NotNull] SerializationInfo info, StreamingContext context) :
		base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		// The polling flag is stored under the key "ParallelSampling", not under the property's
		// name. GetObjectData writes the same key, and both places must keep it.
		_minimumSamplingInterval = info.GetInt32("MinimumSamplingInterval");
		ParallelPolling = info.GetBoolean("ParallelSampling");
		RestrictDiagnosticsVisibility = info.GetBoolean("RestrictDiagnosticsVisibility");
	}

	#region Default Values

	/// <summary>Default value for <see cref="MinimumSamplingInterval"/>.</summary>
	[UnitOfMeasure("ms")]
	public const int DefaultMinimumSamplingInterval = 100;

	/// <summary>Default value for <see cref="ParallelPolling"/>.</summary>
	public const bool DefaultParallelPolling = true;

	#endregion

	#region Predefined Parameter Sets

	/// <summary>Gets the instance with default values.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerInstanceParameters Default
	{
		// Default, Interoperability and TestingInsecure all return the same default state, each as
		// a new instance.
		[ThrowsNothing]
		get => new();
	}

	/// <summary>Gets the instance intended to be used for OPC compliance (a somewhat reasonable initial state).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerInstanceParameters OpcCompliance
	{
		// Differs from Default only by restricting diagnostics visibility.
		[ThrowsNothing]
		get => new()
		{
			RestrictDiagnosticsVisibility = true,
		};
	}

	/// <summary>Gets the instance positioned to achieve as good interoperability as possible.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerInstanceParameters Interoperability
	{
		[ThrowsNothing]
		get => new();
	}

	/// <summary>Gets the instance intended to be used for testing/problem discovery (never use in production).</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static EasyUAServerInstanceParameters TestingInsecure
	{
		[ThrowsNothing]
		get => new();
	}

	#endregion

	#region Predefined Configurations

	/// <summary>Gets the plugin configurations with default values.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	public static ConfigurationPartCollection DefaultPluginConfigurations
	{
		// Returns a new empty collection on every access, so the base can modify it without
		// changing later defaults.
		[ThrowsNothing]
		get => new();
	}

	#endregion

	#region Predefined Plugin Lists

	/// <summary>Gets the plugin setups with default values.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	public static PluginSetupCollection DefaultPluginSetups
	{
		[ThrowsNothing]
		get => new();
	}

	#endregion

	#region Equality

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare to the current object.</param>
	/// <returns>
	/// <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
	/// </returns>
	[ThrowsNothing]
	public override bool Equals([CanBeNull] object obj)
	{
		if (obj is null)
			return false;
		// This is the overloaded operator, which ends up in the typed Equals, so it returns true
		// for equal values as well as for the same reference.
		if (this == obj)
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((EasyUAServerInstanceParameters) obj);
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="other">The <see cref="EasyUAServerInstanceParameters"/> to compare with the current object.</param>
	/// <returns><c>true</c> if <paramref name="other"/> is equal to this object; otherwise, <c>false</c>.</returns>
	[ThrowsNothing]
	public bool Equals([CanBeNull] EasyUAServerInstanceParameters other)
	{
		if (other is null)
			return false;
		// All three local settings take part in equality, together with the base state.
		return
			base.Equals(other) &&
			MinimumSamplingInterval == other.MinimumSamplingInterval &&
			ParallelPolling == other.ParallelPolling &&
			RestrictDiagnosticsVisibility == other.RestrictDiagnosticsVisibility;
	}

	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>A hash code for this instance.</returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// We can use HashCode.Combine para 2, 3, 4, 6 items.
		// https://learn.microsoft.com/en-us/dotnet/api/system.hashcode.combine?view=net-7.0#system-hashcode-combine-1
		return HashCode.Combine(base.GetHashCode(), MinimumSamplingInterval);
	}

	/// <summary>
	/// Determines whether two encapsulated objects are equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] EasyUAServerInstanceParameters left, [CanBeNull] EasyUAServerInstanceParameters right) =>
		Equals(left, right);

	/// <summary>
	/// Determines whether two encapsulated objects are not equal.
	/// </summary>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] EasyUAServerInstanceParameters left, [CanBeNull] EasyUAServerInstanceParameters right)
	{
		return !Equals(left, right);
	}

	#endregion

	#region Object Protocol

	/// <summary>Returns string description of the object.</summary>
	[NotNull]
	[ThrowsNothing]
	public override string ToString()
	{
		// Returns the base's standard name, so no parameter values are shown.
		return base.StandardName;
	}

	#endregion

	#region ICloneable Members

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>A new object that is a copy of this instance.</returns>
	[ThrowsNothing]
	public override object Clone()
	{
		return DeepClone();
	}

	#endregion

	///////////////////////////////////////////////////////////////////////////
	// Serialization

	#region ISerializable Members

	/// <summary>
	/// Implements <see cref="ISerializable"/> by storing the contents to a serialization information object.
	/// </summary>
	/// <param name="info">The serialization information object to write to.</param>
	/// <param name="context">The <see cref="StreamingContext"/> for this serialization.</param>
	/// <remarks>
	/// Derived classes that add properties should not forget to serialize those properties.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Rejects a null info before the base writes anything.
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue("MinimumSamplingInterval", MinimumSamplingInterval);
		info.AddValue("ParallelSampling", ParallelPolling);
		info.AddValue("RestrictDiagnosticsVisibility", RestrictDiagnosticsVisibility);
	}

	#endregion

	#region Class Properties

	/// <summary>
	/// Gets the defaults values for the plugin configurations.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	protected override ConfigurationPartCollection VirtualDefaultPluginConfigurations
	{
		// Returns a fresh empty collection each time, through the public static property.
		get => DefaultPluginConfigurations;
	}

	/// <summary>
	/// Gets the default plugin setups.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	protected override PluginSetupCollection VirtualDefaultPluginSetups
	{
		get => DefaultPluginSetups;
	}

	#endregion

	#region Reset

	/// <summary>
	/// Resets the object to a default (initial) state.
	/// </summary>
	/// <param name="withPlugins">Determines whether to keep or reset plugin-collections (to their "factory" state).</param>
	[ThrowsNothing]
	protected override void Reset(bool withPlugins)
	{
		// The base state is reset first, then the three local settings return to their defaults.
		base.Reset(withPlugins);
		_minimumSamplingInterval = DefaultMinimumSamplingInterval;
		ParallelPolling = DefaultParallelPolling;
		RestrictDiagnosticsVisibility = false;
	}

	#endregion

	/// <summary>
	/// When overridden, reads the content represented by instance data from
	/// instance data represented by XML element.
	/// </summary>
	/// <param name="reader">The <see cref="XmlReader"/> to read the XML element from.</param>
	/// <exception cref="XmlException">Error parsing XML.</exception>
	/// <remarks>
	/// The XML reader is positioned at the opening tag element corresponding to the instance data being deserialized
	/// on entry, and has to be positioned just behind the corresponding closing tag upon return (which is usually achieved through calling
	/// <see cref="M:XmlUtilities.SkipOverElement(XmlReader)"/>).
	/// The default implementation uses the <see cref="M:XmlReader.ReadContentAsString"/> method.
	/// The instance data will be deserialized from a subelement, the name of which is returned by the <see cref="P:XmlLocalName"/> property.
	/// Note that data contracts can have only one root element, so the derived class should not override
	/// <see cref="M:ComponentParameters.ReadXml"/> itself.
	/// </remarks>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(XmlException))]
	protected override void ReadXmlElement(XmlReader reader)
	{
		// The three local settings follow the base content, in the order WriteXmlElement writes
		// them; an absent element (the writer omits default values) gives the default.
		base.ReadXmlElement(reader);
		MinimumSamplingInterval = reader.ReadElementContentAsIntWithDefault(nameof(MinimumSamplingInterval), XmlNs,
			DefaultMinimumSamplingInterval);
		ParallelPolling = reader.ReadElementContentAsBooleanWithDefault(nameof(ParallelPolling), XmlNs, DefaultParallelPolling);
		RestrictDiagnosticsVisibility = reader.ReadElementContentAsBooleanWithDefault(nameof(RestrictDiagnosticsVisibility),
			XmlNs, false);
	}

	/// <summary>
	/// When overridden, writes the content represented by instance data to instance data
	/// represented by XML element.
	/// </summary>
	/// <param name="writer">The <see cref="XmlWriter"/> where this XML element is to be written.</param>
	/// <remarks>
	/// The instance data will be serialized into a subelement, the name of which is returned by the <see cref="P:XmlLocalName"/> property.
	/// The default implementation uses <see cref="O:System.Xml.XmlWriter.WriteString"/>.
	/// Note that data contracts can have only one root element, so the derived class should not override
	/// <see cref="M:ComponentParameters.WriteXml"/> itself.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// The base content is written first, then the three local settings, each only when it
		// differs from its default.
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsIntWithDefault(nameof(MinimumSamplingInterval), XmlNs, MinimumSamplingInterval,
			DefaultMinimumSamplingInterval);
		writer.WriteElementStringAsBooleanWithDefault(nameof(ParallelPolling), XmlNs, ParallelPolling, DefaultParallelPolling);
		writer.WriteElementStringAsBooleanWithDefault(nameof(RestrictDiagnosticsVisibility), XmlNs,
			RestrictDiagnosticsVisibility, false);
	}

	#region Auxiliary methods

	/// <summary>
	/// Provides a C# serialization/deserialization using static XML namespace.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		[ThrowsNothing]
		get => ObjectUtilities.DataContractStaticNamespace<EasyUAServerInstanceParameters>(this);
	}

	/// <summary>
	/// Clones the object on which the method is called.
	/// </summary>
	/// <returns>Cloned object of exactly the same type as the original object.</returns>
	[NotNull]
	[ThrowsNothing]
	private EasyUAServerInstanceParameters DeepClone()
	{
		// Calls the copy constructor, so the clone has the same type and the same local values.
		return new EasyUAServerInstanceParameters(this);
	}

	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Nothing here
	}

	#endregion
}
