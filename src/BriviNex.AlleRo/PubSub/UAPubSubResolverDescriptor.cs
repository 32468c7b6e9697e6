using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// Describes how the PubSub logical information should be resolved to physical.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAPubSubResolverDescriptor))]
	[Guid("4643B35A-3CC9-44F3-9692-114C7D97B55C")]
	[ComVisible(true)]
	[Serializable]
	[Description("Describes how the PubSub logical information should be resolved to physical.")]
	[Designable]
	[DisplayName("OPC UA PubSub Resolver Descriptor")]
	[TypeConverter(typeof(Implementation.UAPubSubResolverDescriptorConverter))]
	[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubResolverDescriptorControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true)]
	public sealed class UAPubSubResolverDescriptor : BaseLib.Info, _UAPubSubResolverDescriptor, IFormattable
	{
		/// <summary>
		/// Constructs the object with default values.
		/// </summary>
		public UAPubSubResolverDescriptor()
		{
		}

		/// <summary>
		/// Constructs an object
		/// </summary>
		/// <param name="publisherFileResourceDescriptor"></param>
		public UAPubSubResolverDescriptor(
			[NotNull] ResourceDescriptor publisherFileResourceDescriptor)
		{
			Always.RequiresNotNull(publisherFileResourceDescriptor, nameof(publisherFileResourceDescriptor));
			this.PublisherFileResourceDescriptor = publisherFileResourceDescriptor;
			// The kind is set after the descriptor so the object is never left saying
			// PublisherFile while still holding the Null file descriptor; the endpoint descriptor
			// keeps its Null default.
			this.ResolverKind = UAPubSubResolverKind.PublisherFile;
		}

		/// <summary>
		/// Constructs an object
		/// </summary>
		/// <param name="publisherEndpointDescriptor"></param>
		public UAPubSubResolverDescriptor(
			[NotNull] UAEndpointDescriptor publisherEndpointDescriptor)
		{
			Always.RequiresNotNull(publisherEndpointDescriptor, nameof(publisherEndpointDescriptor));
			this.PublisherEndpointDescriptor = publisherEndpointDescriptor;
			// Only the endpoint is supplied here; the file resource descriptor stays
			// ResourceDescriptor.Null, so a PublisherEndpoint descriptor carries no file location.
			this.ResolverKind = UAPubSubResolverKind.PublisherEndpoint;
		}

		/// <summary>
		/// Constructs an object as a deep clone of the specified one.
		/// </summary>
		/// <param name="pubSubResolverDescriptor"></param>
		public UAPubSubResolverDescriptor(
			[NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor)
		{
			Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
			// Both child descriptors are copied even when the kind uses only one of them, so a
			// clone keeps the unused value too and compares equal to its source.
			this.PublisherEndpointDescriptor = new UAEndpointDescriptor(pubSubResolverDescriptor.PublisherEndpointDescriptor);
			this.PublisherFileResourceDescriptor = new ResourceDescriptor(pubSubResolverDescriptor.PublisherFileResourceDescriptor);
			this.ResolverKind = pubSubResolverDescriptor.ResolverKind;
		}

		/// <summary>
		/// Constructs the object with specified parameters.
		/// </summary>
		/// <param name="resolverKind"></param>
		/// <param name="publisherEndpointDescriptor"></param>
		/// <param name="publisherFileResourceDescriptor"></param>
		public UAPubSubResolverDescriptor(
			UAPubSubResolverKind resolverKind,
			[NotNull] UAEndpointDescriptor publisherEndpointDescriptor,
			[NotNull] ResourceDescriptor publisherFileResourceDescriptor)
		{
			// No check ties the kind to which descriptor is filled in: PublisherFile with a Null
			// file descriptor, or None with real endpoints, is accepted as given.
			Always.RequiresNotNull(publisherEndpointDescriptor, nameof(publisherEndpointDescriptor));
			Always.RequiresNotNull(publisherFileResourceDescriptor, nameof(publisherFileResourceDescriptor));

			// The arguments are stored by reference, unlike the cloning constructor, so later
			// changes to them show through this object.
			this.PublisherEndpointDescriptor = publisherEndpointDescriptor;
			this.PublisherFileResourceDescriptor = publisherFileResourceDescriptor;
			this.ResolverKind = resolverKind;
		}



		/// <summary>
		/// A null (qualifying) UA PubSub resolver descriptor.
		/// </summary>
		/// <remarks>
		/// <para>
		/// A "null" object has all properties set to <c>null</c> or <c>0</c>.
		/// </para>
		/// </remarks>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAPubSubResolverDescriptor Null => new UAPubSubResolverDescriptor();

		/// <summary>
		/// Describes using the PubSub Discovery mechanism.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAPubSubResolverDescriptor PubSubDiscovery =>
			new UAPubSubResolverDescriptor {ResolverKind = UAPubSubResolverKind.PubSubDiscovery};

		/// <summary>
		/// Tests whether the left <see cref="UAPubSubResolverDescriptor"/> is equal to the right one.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>True if the operands are equal.</returns>
		[Pure]
		public static bool operator ==([CanBeNull] UAPubSubResolverDescriptor left, [CanBeNull] UAPubSubResolverDescriptor right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Tests whether the left <see cref="UAPubSubResolverDescriptor"/> is different from the right one.
		/// </summary>
		/// <param name="left">Left operand.</param>
		/// <param name="right">Right operand.</param>
		/// <returns>True if the operands are not equal.</returns>
		[Pure]
		public static bool operator !=([CanBeNull] UAPubSubResolverDescriptor left, [CanBeNull] UAPubSubResolverDescriptor right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Factory method to create a physical PubSub resolver descriptor that uses the PubSub configuration file.
		/// </summary>
		/// <param name="publisherFileResourceDescriptor"></param>
		/// <returns></returns>
		[NotNull]
		public static UAPubSubResolverDescriptor File(
			[NotNull] ResourceDescriptor publisherFileResourceDescriptor)
		{
			// The argument is checked here as well as in the constructor, so a null is reported at
			// the factory call with this parameter's name.
			return new UAPubSubResolverDescriptor(Always.PassThroughNonNull(publisherFileResourceDescriptor, nameof(publisherFileResourceDescriptor)));
		}

		/// <summary>
		/// Factory method to create a PubSub resolver descriptor that uses the specified publisher endpoint.
		/// </summary>
		/// <param name="publisherEndpointDescriptor"></param>
		/// <returns></returns>
		[NotNull]
		public static UAPubSubResolverDescriptor Publisher(
			[NotNull] UAEndpointDescriptor publisherEndpointDescriptor)
		{
			return new UAPubSubResolverDescriptor(Always.PassThroughNonNull(publisherEndpointDescriptor, nameof(publisherEndpointDescriptor)));
		}

		#region '_UAPubSubResolverDescriptor' Members

		/// <summary>
		/// <para lang="en">Determines whether this PubSub resolver descriptor is a null descriptor.</para>
		/// </summary>
		[Category("Classification")]
		[DefaultValue(true)]
		[Description("Determines whether this PubSub resolver descriptor is a null descriptor.")]
		[DisplayName("Is Null")]
		public bool IsNull => this.ResolverKind == UAPubSubResolverKind.None;

		/// <summary>
		/// <para lang="en">Endpoint descriptor of an OPC UA server that contains the publisher information.</para>
		/// </summary>
		[Category("Specialized")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Endpoint descriptor of an OPC UA server that contains the publisher information.")]
		[DisplayName("Publisher Endpoint Descriptor")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public UAEndpointDescriptor PublisherEndpointDescriptor
		{
			// Do not change the setter to protected or private!
			get => this._publisherEndpointDescriptor;
			// Null is rejected; use UAEndpointDescriptor.Null, or
			// ResetPublisherEndpointDescriptor, to clear the value. This keeps the field non-null
			// for Equals and GetHashCode.
			set => this._publisherEndpointDescriptor = Always.PassThroughNonNull(value, nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private UAEndpointDescriptor _publisherEndpointDescriptor = UAEndpointDescriptor.Null;

		/// <summary>
		/// Found by name through the component model's Reset/ShouldSerialize convention; renaming
		/// the property without renaming these breaks designer reset and serialization.
		/// </summary>
		private void ResetPublisherEndpointDescriptor()
		{
			this.PublisherEndpointDescriptor = UAEndpointDescriptor.Null;
		}

		private bool ShouldSerializePublisherEndpointDescriptor()
		{
			// Only a non-Null endpoint is persisted by the designer, matching the default the
			// field starts with.
			return !this.PublisherEndpointDescriptor.IsNull;
		}

		/// <summary>
		/// <para lang="en">Resource descriptor specifying the location of the PubSub configuration file.</para>
		/// </summary>
		[Category("Specialized")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Resource descriptor specifying the location of the PubSub configuration file.")]
		[DisplayName("Publisher File Resource Descriptor")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public ResourceDescriptor PublisherFileResourceDescriptor
		{
			// Do not change the setter to protected or private!
			get => this._publisherFileResourceDescriptor;
			// Null is rejected here too; ResourceDescriptor.Null stands for "no file".
			set => this._publisherFileResourceDescriptor = Always.PassThroughNonNull(value, nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private ResourceDescriptor _publisherFileResourceDescriptor = ResourceDescriptor.Null;

		private void ResetPublisherFileResourceDescriptor()
		{
			this.PublisherFileResourceDescriptor = ResourceDescriptor.Null;
		}

		private bool ShouldSerializePublisherFileResourceDescriptor()
		{
			return !this.PublisherFileResourceDescriptor.IsNull;
		}

		/// <summary>
		/// <para lang="en">The kind of PubSub resolution to be used.</para>
		/// </summary>
		[Category("General")]
		[DefaultValue(UAPubSubResolverKind.None)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The kind of PubSub resolution to be used.")]
		[DisplayName("Resolver Kind")]
		[PropertyBehavior(true)]
		public UAPubSubResolverKind ResolverKind { get; set; }

		#endregion

		#region '_Info' Members

		/// <summary>
		/// Determines whether the <see cref="UAPubSubResolverDescriptor"/> is semantically equal to another
		/// object (usually another <see cref="UAPubSubResolverDescriptor"/>.
		/// </summary>
		/// <param name="other">The other object.</param>
		/// <returns>
		/// true if the <see cref="UAPubSubResolverDescriptor"/> is semantically equal to the <c>other</c> parameter;
		/// otherwise, false.
		/// </returns>
		public override bool Equals(object? other)
		{
			if (other is null) 
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// The exact type is required, not an assignable one, so a derived object from another
			// class never counts as equal even if its fields match.
			if (other.GetType() != typeof(UAPubSubResolverDescriptor)) 
				return false;
			return Equals((UAPubSubResolverDescriptor) other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// ReSharper disable NonReadonlyFieldInGetHashCode
			int result = base.GetHashCode();
			// 397 is an odd multiplier that spreads each field's hash before XOR. Every field
			// compared in Equals is mixed in, so equal objects hash alike; mutating a descriptor
			// while it is a dictionary key or set member loses it.
			result = (result*397) ^ this.PublisherEndpointDescriptor.GetHashCode();
			result = (result*397) ^ this.PublisherFileResourceDescriptor.GetHashCode();
			result = (result*397) ^ this.ResolverKind.GetHashCode();
			return result;
			// ReSharper restore NonReadonlyFieldInGetHashCode
		}

		/// <summary>
		/// Retrieves a textual representation of the object.
		/// </summary>
		/// <returns>
		/// A textual representation of the object.
		/// </returns>
		public override string ToString()
		{
			return this.ToString(null, null);
		}

		/// <summary>
		/// Retrieves a textual representations of the object.
		/// </summary>
		/// <param name="format">Format, or null if not used.</param>
		/// <returns>
		/// A textual representation of the object.
		/// </returns>
		[NotNull]
		public string ToString([CanBeNull] string format)
		{
			return this.ToString(format, null);
		}

		/// <summary>
		/// Clones the object.
		/// </summary>
		/// <returns>Clone of the object.</returns>
		public override object Clone()
		{
			return this.DeepClone();
		}

		#endregion

		#region IFormattable Members

		/// <summary>
		/// Retrieves a textual representation of the object using the specified format and/or format provider.
		/// </summary>
		/// <param name="format">Format, or null if not used.</param>
		/// <param name="formatProvider">Format provider, or null if not used.</param>
		/// <returns>
		/// A textual representation of the object.
		/// </returns>
		public string ToString([CanBeNull] string format, [CanBeNull]IFormatProvider? formatProvider)
		{
			// The result starts with the kind name; details follow only for the two kinds that
			// carry a descriptor. For PubSubDiscovery or None the text is just the kind, e.g.
			// "PubSubDiscovery".
			string displayString = this.ResolverKind.ToString();
			string text = string.Empty;
			switch (this.ResolverKind) {
				case UAPubSubResolverKind.PublisherEndpoint:
					text = this.PublisherEndpointDescriptor.ToString();
					break;
				case UAPubSubResolverKind.PublisherFile:
					// "S" is the short form: only the slug of the file URL, or nothing when the
					// URL is null, so the result may be just "PublisherFile".
					if (format == "S")
						text = this.PublisherFileResourceDescriptor.Url?.GetSlug() ?? "";
					else
						text = this.PublisherFileResourceDescriptor.ToString();
					break;
			}

			// The ": " separator is added only when there is detail text, so an empty slug never
			// yields a trailing colon.
			if (!string.IsNullOrEmpty(text))
				displayString += ": " + text;

			return displayString;
		}

		#endregion

		#region _UAPubSubResolverDescriptor Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubResolverDescriptor.DisplayString => this.ToString();

		#endregion

		#region '_Object' Members

		/// <summary>
		/// Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		/// The exact runtime type of the current instance.
		/// </returns>
		Type _UAPubSubResolverDescriptor.GetType()
		{
			return base.GetType();
		}

		#endregion

		/// <summary>
		/// Deserializes the XML contents of an element from an XML reader.
		/// </summary>
		/// <param name="reader">The XML reader to read.</param>
		/// <remarks>Called from <see cref="M:System.Runtime.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/>.</remarks>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Each element falls back to its Null default when absent, which matches
			// WriteXmlElement omitting default values. The elements are read in the same order
			// they are written.
			this.PublisherEndpointDescriptor = reader.DeserializeWithDefault("PublisherEndpointDescriptor", this.XmlNs, UAEndpointDescriptor.Null);
			this.PublisherFileResourceDescriptor = reader.DeserializeWithDefault("PublisherFileResourceDescriptor", this.XmlNs, ResourceDescriptor.Null);
			// The kind is read last, after the descriptors, mirroring the write order.
			this.ResolverKind = reader.ReadElementContentAsEnumWithDefault("ResolverKind", this.XmlNs, UAPubSubResolverKind.None);
		}

		/// <summary>
		/// Serializes the XML contents of an element into an XML writer.
		/// </summary>
		/// <param name="writer">The XML writer to write to.</param>
		/// <remarks>Called from <see cref="M:System.Runtime.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/>.</remarks>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// Values equal to their defaults are not written, so a Null descriptor produces only
			// the base content.
			base.WriteXmlElement(writer);
			writer.SerializeWithDefault("PublisherEndpointDescriptor", this.XmlNs, this.PublisherEndpointDescriptor, UAEndpointDescriptor.Null);
			writer.SerializeWithDefault("PublisherFileResourceDescriptor", this.XmlNs, this.PublisherFileResourceDescriptor, ResourceDescriptor.Null);
			writer.WriteElementStringAsEnumWithDefault("ResolverKind", this.XmlNs, this.ResolverKind, UAPubSubResolverKind.None);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);

		[NotNull]
		private UAPubSubResolverDescriptor DeepClone()
		{
			return new UAPubSubResolverDescriptor(this);
		}

		/// <summary>
		/// Compares the fields directly; they are never null because every setter and constructor
		/// rejects null.
		/// </summary>
		private bool Equals([NotNull] UAPubSubResolverDescriptor other)
		{
			return 
				base.Equals(other) &&
				this._publisherEndpointDescriptor.Equals(other._publisherEndpointDescriptor) &&
				this._publisherFileResourceDescriptor.Equals(other._publisherFileResourceDescriptor) &&
				this.ResolverKind == other.ResolverKind;
		}

		/// <summary>
		/// Ensures object invariant.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
