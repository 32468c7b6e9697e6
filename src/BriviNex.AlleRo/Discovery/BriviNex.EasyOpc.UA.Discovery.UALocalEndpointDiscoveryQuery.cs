using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
	/// <summary>
	/// An OPC UA discovery query for local endpoints.
	/// </summary>
	[CLSCompliant(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Description("An OPC UA discovery query for local endpoints.")]
	[DisplayName("OPC-UA Local Endpoint Discovery Query")]
	[DesignableAttribute]
	[Instances("BriviNex.EasyOpcFactory.UA.Discovery.UALocalEndpointDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UALocalEndpointDiscoveryQuery))]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ComDefaultInterface(typeof(_UALocalEndpointDiscoveryQuery))]
	[ComVisible(true)]
	[Guid("592FCBC8-DA5C-4834-A514-9BD8E109E4C0")]
	[Serializable]
	public sealed class UALocalEndpointDiscoveryQuery : UADiscoveryQuery, _UALocalEndpointDiscoveryQuery
	{
		/// <summary>
		/// Never null; every constructor and setter replaces it with a non-null collection, which
		/// DiscoveryUriString, Equals and the XML writer rely on.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		private StringCollection _discoveryUriStrings = new StringCollection();

		/// <summary>
		/// Never null, like the URI list; an empty filter is the default and is left out of the XML
		/// form.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		private StringCollection _transportProfileUriStringFilter = new StringCollection();

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class.
		/// </summary>
		public UALocalEndpointDiscoveryQuery()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class with
		/// specific discovery URI strings.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings)
			: this(discoveryUriStrings, Array.Empty<string>())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class with
		/// specific discovery URI strings and a specific transport profile URI string filter.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings,
			[NotNull] IEnumerable<string> transportProfileUriStringFilter)
		{
			// Both arguments are checked before either copy is made, so a null second argument
			// fails without partially building the lists.
			Always.RequiresNotNull(discoveryUriStrings, nameof(discoveryUriStrings));
			Always.RequiresNotNull(transportProfileUriStringFilter, nameof(transportProfileUriStringFilter));

			// ToList takes a snapshot, so later changes to the caller's sequence do not reach this
			// query.
			_discoveryUriStrings = new StringCollection(discoveryUriStrings.ToList());
			_transportProfileUriStringFilter = new StringCollection(transportProfileUriStringFilter.ToList());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class with
		/// a specific discovery URI string.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] string discoveryUriString)
			: this(discoveryUriString, Array.Empty<string>())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class with
		/// a specific discovery URI string and a specific setting of the <see cref="MatchDiscoveryUriSchemes" /> property.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] string discoveryUriString, bool matchDiscoveryUriSchemes)
			: this(discoveryUriString)
		{
			// Runs after the chained constructor has set the URI and an empty transport filter, so
			// only the scheme-matching flag differs from the single-string overload.
			MatchDiscoveryUriSchemes = matchDiscoveryUriSchemes;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalEndpointDiscoveryQuery"/> class with
		/// a specific discovery URI string and a specific transport profile URI string filter.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] string discoveryUriString,
			[NotNull] IEnumerable<string> transportProfileUriStringFilter)
			: this(new[] { Always.PassThroughNonNull(discoveryUriString, nameof(discoveryUriString)) },
				Always.PassThroughNonNull(transportProfileUriStringFilter, nameof(transportProfileUriStringFilter)))
		{
		}

		/// <summary>
		/// Clone constructor.
		/// </summary>
		public UALocalEndpointDiscoveryQuery([NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery)
			: base(Always.PassThroughNonNull(localEndpointDiscoveryQuery, nameof(localEndpointDiscoveryQuery)))
		{
			// Fresh collections are made for the copy so that editing the clone's lists never
			// changes the source.
			_discoveryUriStrings = new StringCollection(localEndpointDiscoveryQuery.DiscoveryUriStrings);
			MatchDiscoveryUriSchemes = localEndpointDiscoveryQuery.MatchDiscoveryUriSchemes;
			_transportProfileUriStringFilter = new StringCollection(localEndpointDiscoveryQuery.TransportProfileUriStringFilter);
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		private UALocalEndpointDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Key names here must match the ones written in GetObjectData exactly, or
			// deserialization fails.
			_discoveryUriStrings = info.GetObjectNotNull<StringCollection>("DiscoveryUriStrings");
			MatchDiscoveryUriSchemes = info.GetBoolean("MatchDiscoveryUriSchemes");
			_transportProfileUriStringFilter = info.GetObjectNotNull<StringCollection>("TransportProfileUriStringFilter");
		}

		/// <summary>
		/// Indicates whether two given objects are equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// Value true if the objects are deemed equal; otherwise, false.
		/// </returns>
		public static bool operator ==([CanBeNull] UALocalEndpointDiscoveryQuery left, [CanBeNull] UALocalEndpointDiscoveryQuery right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Indicates whether two given objects are not equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// Value true if the objects are deemed not equal; otherwise, false.
		/// </returns>
		public static bool operator !=([CanBeNull] UALocalEndpointDiscoveryQuery left, [CanBeNull] UALocalEndpointDiscoveryQuery right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// URI (a <see cref="System.Uri"/> instance) representing the <see cref="DiscoveryUriString" /> property.
		/// </summary>
		/// <value>
		/// URI (a <see cref="System.Uri"/> instance) representing the specified OPC-UA discovery server URI string.
		/// Any URI scheme is supported. If an empty (but non-null) string is specified, returns null.
		/// </value>
		[CanBeNull]
		[Description("The discovery endpoint URL of the server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Discovery URI")]
		[PropertyBehavior(false)]
		public Uri DiscoveryUri
		{
			// Returns null rather than throwing when the string is empty, which includes the case
			// of zero or several URI strings.
			get => UriUtilities.SafeCreate(DiscoveryUriString);
			set
			{
				if (value is not null)
				{
					// A null assignment is ignored rather than clearing the list; OriginalString
					// keeps the text exactly as supplied instead of a normalized form.
					DiscoveryUriString = value.OriginalString;
				}
			}
		}

		/// <summary>
		/// Discovery endpoint URL string of the server.
		/// </summary>
		/// <value>
		/// Discovery endpoint URL string of the server. Returns an empty string unless exactly one URI string is specified.
		/// </value>
		/// <remarks>
		/// <para>Setting this property to a non-empty string overrides any previous URI strings.</para>
		/// </remarks>
		[DefaultValue("")]
		[Description("The discovery endpoint URL string of the server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Discovery URI String")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(false)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[XmlIgnore]
		public string DiscoveryUriString
		{
			// Yields the single URI only when exactly one is present; with, say, two entries it
			// returns "" even though the list is not empty.
			get => (_discoveryUriStrings.Count == 1) ? _discoveryUriStrings[0] :
				string.Empty;
			set
			{
				Always.RequiresNotNull(value, nameof(value));
				if (string.IsNullOrEmpty(value))
				{
					// An empty string leaves the existing list untouched, so assigning "" cannot
					// clear several URIs; ResetDiscoveryUri relies on this being harmless.
					return;
				}

				// A non-empty value replaces the whole list with one entry, discarding any earlier
				// URIs.
				_discoveryUriStrings = new StringCollection(new[] { value });
			}
		}

		/// <summary>
		/// List of discovery endpoint URLs of the server.
		/// </summary>
		/// <value>
		/// List of discovery endpoint URLs of the server. Cannot be null.
		/// </value>
		[Description("List of discovery endpoint URLs of the server.")]
		[DisplayName("Discovery URI Strings")]
		[Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public StringCollection DiscoveryUriStrings
		{
			get => _discoveryUriStrings;
			set
			{
				// Stores the caller's collection itself, not a copy, so later edits by the caller
				// show through this query.
				Always.RequiresAllNotNull(value, nameof(value));
				_discoveryUriStrings = value;
			}
		}

		/// <summary>
		/// Determines whether only endpoints with the same URL scheme will be returned.
		/// </summary>
		/// <value>
		/// <para>Value of true ensures that only endpoints sharing the same URL scheme as one of
		/// <see cref="DiscoveryUriStrings"/> will be returned.</para>
		/// <para>Value of false, otherwise.</para>
		/// </value>
		[DefaultValue(false)]
		[Description("Determines whether only endpoints with the same URL scheme will be returned.")]
		[DisplayName("Match Discovery URI Schemes")]
		[PropertyBehavior(true)]
		[ValidValues("BriviNex.BaseLibFactory.BooleanInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		public bool MatchDiscoveryUriSchemes { get; set; }

		/// <summary>
		/// List of transport profile URIs that the returned endpoints shall support.
		/// </summary>
		/// <value>
		/// The returned endpoint will only be included in the result if at least one of its transport profile URIs
		/// will be found in this list. Empty list is used to signify the query includes all servers regardless of
		/// their support for any profiles, and is the default value.
		/// </value>
		[Description("List of transport profile URIs that the returned endpoints shall support.")]
		[DisplayName("Transport Profile URI String Filter")]
		[Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		public StringCollection TransportProfileUriStringFilter
		{
			get => _transportProfileUriStringFilter;
			set
			{
				// As with DiscoveryUriStrings, the given collection is kept by reference.
				Always.RequiresAllNotNull(value, nameof(value));
				_transportProfileUriStringFilter = value;
			}
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <returns>
		/// true if obj and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
		/// <param name="obj">Another object to compare to. </param><filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((UALocalEndpointDiscoveryQuery)obj);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals([CanBeNull] UALocalEndpointDiscoveryQuery other)
		{
			if (other is null) return false;
			// URI lists compare by order, so ["a","b"] differs from ["b","a"]; the transport
			// filter compares as a set, ignoring order.
			return base.Equals(other)
				&& DiscoveryUriStrings.SequenceEqual(other.DiscoveryUriStrings)
				&& MatchDiscoveryUriSchemes == other.MatchDiscoveryUriSchemes
				&& new StringSet(TransportProfileUriStringFilter).SetEquals(other.TransportProfileUriStringFilter);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override int GetHashCode()
		{
			var hash = base.GetHashCode();
			unchecked
			{
				// 397 is an odd multiplier that mixes each component before XOR; unchecked lets
				// the product wrap on overflow instead of throwing.
				hash = (hash * 397) ^ DiscoveryUriStrings.HashCodeOfElements();

				if (TransportProfileUriStringFilter is not null)
				{
					// The false argument hashes elements without regard to order, matching the set
					// comparison in Equals so equal instances hash alike.
					hash = (hash * 397) ^ TransportProfileUriStringFilter.HashCodeOfElements(false);
				}
			}
			return hash;
		}

		/// <summary>
		/// Returns a string that represents the class instance.
		/// </summary>
		/// <returns>
		/// A string that represents the class instance.
		/// </returns>
		public override string ToString()
		{
			return base.ToString();
		}

		/// <summary>
		/// Returns a new object that is a copy of this instance.
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Serializes this instance into <see cref="SerializationInfo"/>.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);

			// Key names must match those read by the deserialization constructor.
			info.AddValue("DiscoveryUriStrings", DiscoveryUriStrings);
			info.AddValue("MatchDiscoveryUriSchemes", MatchDiscoveryUriSchemes);
			info.AddValue("TransportProfileUriStringFilter", TransportProfileUriStringFilter);
		}

		/// <summary>
		/// [For internal use] Represents the object as a user-friendly display string.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UALocalEndpointDiscoveryQuery.DisplayString => ToString();

		/// <summary>
		/// DiscoveryUriString
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UALocalEndpointDiscoveryQuery.DiscoveryUriString
		{
			get => DiscoveryUriString;
			// A COM caller may pass null; it is mapped to "", which the setter treats as "leave
			// unchanged" instead of throwing.
			set => DiscoveryUriString = value ?? string.Empty;
		}

		/// <summary>
		/// When overridden in a derived class, reads the element of the XML from the specified <see cref="XmlReader"/>.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);

			// Elements are read in the fixed order they are written; a missing list element means
			// the list was empty when written, so it resets to empty.
			if (reader.IsStartElement("DiscoveryUriStrings", XmlNs))
			{
				// The existing list is cleared in place before refilling, so entries already
				// present do not accumulate.
				DiscoveryUriStrings.Clear();
				reader.ReadStartElement();
				while (reader.IsStartElement())
				{
					DiscoveryUriStrings.Add(reader.ReadElementContentAsString("string", XmlNs));
				}
				reader.ReadEndElement();
			}
			else
			{
				DiscoveryUriStrings = [];
			}

			// Absent element means false, matching the writer that omits the element when the
			// value is false.
			MatchDiscoveryUriSchemes = reader.ReadElementContentAsBooleanWithDefault("MatchDiscoveryUriSchemes", XmlNs, false);

			if (reader.IsStartElement("TransportProfileUriStringFilter", XmlNs))
			{
				TransportProfileUriStringFilter.Clear();
				reader.ReadStartElement();
				while (reader.IsStartElement())
				{
					TransportProfileUriStringFilter.Add(reader.ReadElementContentAsString("string", XmlNs));
				}
				reader.ReadEndElement();
			}
			else
			{
				TransportProfileUriStringFilter = [];
			}
		}

		/// <summary>
		/// When overridden in a derived class, writes the element or child elements to the specified
		/// <see cref="XmlWriter"/>.
		/// </summary>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);

			// An empty list is left out entirely; the reader restores it as empty when the element
			// is missing.
			if (ShouldSerializeDiscoveryUriStrings())
			{
				writer.WriteStartElement("DiscoveryUriStrings", XmlNs);
				foreach (var value in DiscoveryUriStrings)
				{
					writer.WriteElementString("string", XmlNs, value);
				}
				writer.WriteEndElement();
			}
			writer.WriteElementStringAsBooleanWithDefault("MatchDiscoveryUriSchemes", XmlNs, MatchDiscoveryUriSchemes, false);
			if (ShouldSerializeTransportProfileUriStringFilter())
			{
				writer.WriteStartElement("TransportProfileUriStringFilter", XmlNs);
				foreach (var value in TransportProfileUriStringFilter)
				{
					writer.WriteElementString("string", XmlNs, value);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Returns an instance of the <see cref="Type"/> class.
		/// </summary>
		/// <returns>Type information for an object class from a type library.</returns>
		Type _UALocalEndpointDiscoveryQuery.GetType()
		{
			return GetType();
		}

		/// <summary>
		/// The namespace to be used for XML serialization.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UALocalEndpointDiscoveryQuery>(this);

		/// <summary>
		/// Returns a clone of this instance.
		/// </summary>
		[NotNull]
		private UALocalEndpointDiscoveryQuery DeepClone()
		{
			return new UALocalEndpointDiscoveryQuery(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		private void ResetDiscoveryUri()
		{
			DiscoveryUriString = string.Empty;
		}

		private bool ShouldSerializeDiscoveryUri()
		{
			return !string.IsNullOrEmpty(DiscoveryUriString);
		}

		private void ResetDiscoveryUriStrings()
		{
			DiscoveryUriStrings = [];
		}

		private bool ShouldSerializeDiscoveryUriStrings()
		{
			return DiscoveryUriStrings.Count != 0;
		}

		private void ResetTransportProfileUriStringFilter()
		{
			TransportProfileUriStringFilter = [];
		}

		private bool ShouldSerializeTransportProfileUriStringFilter()
		{
			return TransportProfileUriStringFilter.Count != 0;
		}
	}
}
