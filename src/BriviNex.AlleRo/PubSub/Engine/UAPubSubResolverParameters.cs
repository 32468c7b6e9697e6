/*
 * Holds the three nested parameter objects that configure the OPC UA PubSub resolver: publisher
 * configuration resolution, the publisher endpoint resolver and the publisher file resource
 * resolver. Each object is created fresh by the default constructor, copied one by one by the copy
 * constructor, or read back from serialization data under the same three keys that GetObjectData
 * writes. The XML overrides read and write the same three elements in one order and pass each
 * type's Default instance. Equality combines the base comparison with the nested objects' own ==
 * operators. Clone goes through the copy constructor, so a clone shares no nested object with its
 * source.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine
{
	/// <summary>
	/// Contains parameters for the OPC UA PubSub resolver.
	/// </summary>

	[Description("Contains parameters for the OPC UA PubSub resolver.")]
	[Designable]
	[DisplayName("OPC UA PubSub Resolver Parameters")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAPubSubResolverParameters))]
	[Guid("5BBEF801-E8C8-4E43-A8B8-EADF8492B098")]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[Instances("BriviNex.EasyOpcFactory.UA.PubSub.Engine.UAPubSubResolverParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UAPubSubResolverParameters))]
	[Serializable]
	public class UAPubSubResolverParameters : Parameters, _UAPubSubResolverParameters
	{
		/// <summary>
		/// Default constructor. Initializes a new instance using the default parameter values.
		/// </summary>

		public UAPubSubResolverParameters()
		{
			// Each instance gets its own nested objects, so changing one instance's nested
			// parameters never affects another instance or Default.
			_configurationResolutionParameters = new UAPublisherConfigurationResolutionParameters();
			_publisherEndpointResolverParameters = new UAPublisherEndpointResolverParameters();
			_publisherFileResourceResolverParameters = new PeriodicResolverParameters();
		}

		/// <summary>
		/// Copy-like constructor. Initializes a new instance using values copied from <paramref name="pubSubResolverParameters"/>.
		/// </summary>

		public UAPubSubResolverParameters([NotNull] UAPubSubResolverParameters pubSubResolverParameters)
			: base(Always.PassThroughNonNull(pubSubResolverParameters, nameof(pubSubResolverParameters)))
		{
			// The base call has already rejected a null argument before these lines use it. Each
			// nested object is copied through its own copy constructor instead of sharing the
			// reference, and DeepClone relies on that.
			_configurationResolutionParameters = new UAPublisherConfigurationResolutionParameters(
				pubSubResolverParameters.ConfigurationResolutionParameters);
			_publisherEndpointResolverParameters = new UAPublisherEndpointResolverParameters(
				pubSubResolverParameters.PublisherEndpointResolverParameters);
			_publisherFileResourceResolverParameters = new PeriodicResolverParameters(
				pubSubResolverParameters.PublisherFileResourceResolverParameters);
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>

		protected UAPubSubResolverParameters([NotNull] System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The base call already validated info, so this check is a second guard before the
			// GetObjectNotNull reads.
			Always.RequiresNotNull(info, nameof(info));

			// These keys must stay identical to the ones added in GetObjectData, or data written
			// earlier can no longer be read back.
			_configurationResolutionParameters = info.GetObjectNotNull<UAPublisherConfigurationResolutionParameters>(
				"ConfigurationResolutionParameters");
			_publisherEndpointResolverParameters = info.GetObjectNotNull<UAPublisherEndpointResolverParameters>(
				"PublisherEndpointResolverParameters");
			_publisherFileResourceResolverParameters = info.GetObjectNotNull<PeriodicResolverParameters>(
				"PublisherFileResourceResolverParameters");
		}

#region Constants and Statics

		/// <summary>
		/// Gets the default instance.
		/// </summary>

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static UAPubSubResolverParameters Default => new UAPubSubResolverParameters();

		/// <summary>
		/// Tests whether two instances of the <see cref="UAPubSubResolverParameters"/> type
		/// should be considered equal (have the same value).
		/// </summary>

		public static bool operator ==([CanBeNull] UAPubSubResolverParameters left, [CanBeNull] UAPubSubResolverParameters right)
		{
			// object.Equals(object, object) returns true when both sides are null and false when
			// only one is null. Otherwise it calls the Equals(object) override, so null operands
			// never reach the typed Equals.
			return Equals(left, right);
		}

		/// <summary>
		/// Tests whether two instances of the <see cref="UAPubSubResolverParameters"/> type
		/// are not considered equal (do not have the same value)
		/// </summary>

		public static bool operator !=([CanBeNull] UAPubSubResolverParameters left, [CanBeNull] UAPubSubResolverParameters right)
		{
			return !Equals(left, right);
		}

#endregion

#region Public Instance Properties

		/// <summary>
		/// Gets or sets parameters the publisher configuration resolution.
		/// </summary>

		[Description("Defines parameters for the publisher configuration resolution.")]
		[DisplayName("Configuration Resolution Parameters")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public UAPublisherConfigurationResolutionParameters ConfigurationResolutionParameters
		{
			get => _configurationResolutionParameters;
			// Null is rejected here, which keeps the field non-null for GetHashCode, Equals and
			// serialization.
			set => _configurationResolutionParameters = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets parameters for the publisher endpoint resolver.
		/// </summary>

		[Description("Defines parameters for the publisher endpoint resolver.")]
		[DisplayName("Publisher Endpoint Resolver Parameters")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public UAPublisherEndpointResolverParameters PublisherEndpointResolverParameters
		{
			get => _publisherEndpointResolverParameters;
			set => _publisherEndpointResolverParameters = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets parameters for the publisher file resource resolver.
		/// </summary>

		[Description("Defines parameters for the publisher file resource resolver.")]
		[DisplayName("Publisher File Resource Resolver Parameters")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public PeriodicResolverParameters PublisherFileResourceResolverParameters
		{
			get => _publisherFileResourceResolverParameters;
			set => _publisherFileResourceResolverParameters = Always.PassThroughNonNull(value, nameof(value));
		}

#endregion

#region Interface _UAPubSubResolverParameters

		/// <summary>
		/// The COM-facing display string is simply ToString().
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubResolverParameters.DisplayString => ToString();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UAPubSubResolverParameters.StandardName
		{
			// StandardName is forwarded to the base _Parameters implementation. IgnoreDataMember
			// keeps this explicit member out of data-contract serialization.
			get => ((_Parameters)this).StandardName;
			set => ((_Parameters)this).StandardName = value;
		}

		/// <summary>
		/// Exposes the runtime type to COM callers through the interface, using object.GetType.
		/// </summary>
		Type _UAPubSubResolverParameters.GetType() => base.GetType();

#endregion

#region Public Instance Methods

		/// <summary>
		/// Instances are equal only when their runtime types match exactly, so an instance of a
		/// derived type never equals a base instance. After the null, reference and type checks,
		/// the cast cannot fail.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((UAPubSubResolverParameters) obj);
		}

		public override int GetHashCode()
		{
			// The base hash is XOR-combined with the hashes of the configuration and endpoint
			// objects; XOR with 0 leaves the value unchanged. Every hashed part is also compared
			// in Equals, so equal instances give equal hashes. The value changes when a setter
			// replaces a nested object.
			return
				base.GetHashCode() ^
					_configurationResolutionParameters.GetHashCode() ^
					_publisherEndpointResolverParameters.GetHashCode() ^
					0;
		}

		public override object Clone()
		{
			// Clone is a deep copy that goes through the copy constructor.
			return DeepClone();
		}

		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			// Base data is written first, then the three nested objects under the keys that the
			// serialization constructor reads.
			base.GetObjectData(info, context);

			info.AddValue("ConfigurationResolutionParameters", ConfigurationResolutionParameters);
			info.AddValue("PublisherEndpointResolverParameters", PublisherEndpointResolverParameters);
			info.AddValue("PublisherFileResourceResolverParameters", PublisherFileResourceResolverParameters);
		}

#endregion

#region Private and Protected Instance Methods

		// ReSharper disable once InconsistentNaming
		protected bool Equals([NotNull] UAPubSubResolverParameters other)
		{
			Always.RequiresNotNull(other, nameof(other));

			// The nested objects are compared with their own types' == operators, so what counts
			// as equal depends on those types.
			return
				base.Equals(other) &&
				ConfigurationResolutionParameters == other.ConfigurationResolutionParameters &&
				PublisherEndpointResolverParameters == other.PublisherEndpointResolverParameters &&
				PublisherFileResourceResolverParameters == other.PublisherFileResourceResolverParameters;
		}

		/// <summary>
		/// Elements are read after the base content, in the same order that WriteXmlElement writes
		/// them. Each type's Default is passed as the fallback value, and the assignments go
		/// through the setters, which reject null.
		/// </summary>
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			base.ReadXmlElement(reader);

			ConfigurationResolutionParameters = reader.DeserializeWithDefault(
				"ConfigurationResolutionParameters", XmlNs, UAPublisherConfigurationResolutionParameters.Default);
			PublisherEndpointResolverParameters = reader.DeserializeWithDefault(
				"PublisherEndpointResolverParameters", XmlNs, UAPublisherEndpointResolverParameters.Default);
			PublisherFileResourceResolverParameters = reader.DeserializeWithDefault(
				"PublisherFileResourceResolverParameters", XmlNs, PeriodicResolverParameters.Default);
		}

		/// <summary>
		/// The Default instances passed here match the ones ReadXmlElement uses, so each read and
		/// write pair stays symmetric.
		/// </summary>
		protected override void WriteXmlElement(System.Xml.XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));

			base.WriteXmlElement(writer);

			writer.SerializeWithDefault("ConfigurationResolutionParameters", XmlNs,
				ConfigurationResolutionParameters, UAPublisherConfigurationResolutionParameters.Default);
			writer.SerializeWithDefault("PublisherEndpointResolverParameters", XmlNs,
				PublisherEndpointResolverParameters, UAPublisherEndpointResolverParameters.Default);
			writer.SerializeWithDefault("PublisherFileResourceResolverParameters", XmlNs,
				PublisherFileResourceResolverParameters, PeriodicResolverParameters.Default);
		}

		/// <summary>
		/// Both XML methods use this namespace, derived from this type's data contract, for all
		/// three element names.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAPubSubResolverParameters>(this);

		/// <summary>
		/// Calls the copy constructor, which also copies each nested parameter object.
		/// </summary>
		[NotNull]
		private UAPubSubResolverParameters DeepClone() => new UAPubSubResolverParameters(this);

		// ReSharper disable once UnusedMember.Local
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// ResetX and ShouldSerializeX follow the System.ComponentModel naming pattern that
		/// designers look up by property name. Reset assigns the type's Default through the setter,
		/// and ShouldSerialize reports true when the value differs from that Default.
		/// </summary>
		private void ResetConfigurationResolutionParameters()
		{
			ConfigurationResolutionParameters = UAPublisherConfigurationResolutionParameters.Default;
		}

		// ReSharper disable once UnusedMember.Local
		private bool ShouldSerializeConfigurationResolutionParameters()
		{
			// The != operator of the nested type decides whether this counts as the default value.
			return ConfigurationResolutionParameters != UAPublisherConfigurationResolutionParameters.Default;
		}

		private void ResetPublisherEndpointResolverParameters()
		{
			PublisherEndpointResolverParameters = UAPublisherEndpointResolverParameters.Default;
		}

		// ReSharper disable once UnusedMember.Local
		private bool ShouldSerializePublisherEndpointResolverParameters()
		{
			return PublisherEndpointResolverParameters != UAPublisherEndpointResolverParameters.Default;
		}

		private void ResetPublisherFileResourceResolverParameters()
		{
			PublisherFileResourceResolverParameters = PeriodicResolverParameters.Default;
		}

		// ReSharper disable once UnusedMember.Local
		private bool ShouldSerializePublisherFileResourceResolverParameters()
		{
			return PublisherFileResourceResolverParameters != PeriodicResolverParameters.Default;
		}

#endregion

#region Private Instance Fields

		/// <summary>
		/// Each of the three fields is set by every constructor and by setters that reject null, so
		/// members dereference them without checks.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAPublisherConfigurationResolutionParameters _configurationResolutionParameters;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAPublisherEndpointResolverParameters _publisherEndpointResolverParameters;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PeriodicResolverParameters _publisherFileResourceResolverParameters;

		#endregion
	}
}
