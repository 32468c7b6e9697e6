using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery
{
	/// <summary>
	/// An OPC UA discovery query for applications on the specified discovery host or discovery endpoints.
	/// </summary>
	[CLSCompliant(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Description("An OPC UA discovery query for applications on the specified discovery host or discovery endpoints.")]
	[DisplayName("OPC-UA Local Application Discovery Query")]
	[DesignableAttribute]
	[Instances("BriviNex.EasyOpcFactory.UA.Discovery.UALocalApplicationDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UALocalApplicationDiscoveryQuery))]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ComDefaultInterface(typeof(_UALocalApplicationDiscoveryQuery))]
	[ComVisible(true)]
	[Guid("54cc01a8-15cd-4bea-8fd9-f7d950ec7a43")]
	[Serializable]
	public sealed class UALocalApplicationDiscoveryQuery : UALdsDiscoveryQuery, _UALocalApplicationDiscoveryQuery
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class.
		/// </summary>
		public UALocalApplicationDiscoveryQuery()
			: this(Array.Empty<string>())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// specific discovery URI strings.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings)
			: this(discoveryUriStrings, UAApplicationTypes.All)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// specific discovery URI strings and a specific setting of the <see cref="Flat"/> property.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings, bool flat)
			: this(discoveryUriStrings, UAApplicationTypes.All, flat)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// specific discovery URI strings and a specific setting of the <see cref="ApplicationTypes"/> property.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings,
			UAApplicationTypes applicationTypes)
			: this(discoveryUriStrings, applicationTypes, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// specific discovery URI strings and specific settings of the <see cref="ApplicationTypes"/> and
		/// <see cref="Flat"/> properties.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] IEnumerable<string> discoveryUriStrings,
			UAApplicationTypes applicationTypes, bool flat)
			: base(Always.PassThroughNonNull(discoveryUriStrings, nameof(discoveryUriStrings)), applicationTypes)
		{
			// Flat is set after the base constructor runs, so the base never sees it during
			// construction; every chained overload that omits it ends here with true.
			Flat = flat;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// a specific discovery host.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] string discoveryHost)
			: this(discoveryHost, UAApplicationTypes.All)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// a specific discovery host and a specific setting of the <see cref="Flat"/> property.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] string discoveryHost, bool flat)
			: this(discoveryHost, UAApplicationTypes.All, flat)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// a specific discovery host and a specific setting of the <see cref="ApplicationTypes"/> property.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] string discoveryHost, UAApplicationTypes applicationTypes)
			: this(discoveryHost, applicationTypes, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UALocalApplicationDiscoveryQuery"/> class with
		/// a specific discovery host and specific settings of the <see cref="ApplicationTypes"/> and
		/// <see cref="Flat"/> properties.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] string discoveryHost,
			UAApplicationTypes applicationTypes, bool flat)
			: base(Always.PassThroughNonNull(discoveryHost, nameof(discoveryHost)), applicationTypes)
		{
			// Same rule as the URI-string overload: Flat defaults to true when a caller does not
			// pass it, and is applied only after the base has taken the host and application
			// types.
			Flat = flat;
		}

		/// <summary>
		/// Clone constructor.
		/// </summary>
		public UALocalApplicationDiscoveryQuery([NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
			: base(Always.PassThroughNonNull(localApplicationDiscoveryQuery, nameof(localApplicationDiscoveryQuery)))
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		private UALocalApplicationDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
		}

		/// <summary>
		/// Indicates whether two given objects are equal.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// Value true if the objects are deemed equal; otherwise, false.
		/// </returns>
		public static bool operator ==([CanBeNull] UALocalApplicationDiscoveryQuery left, [CanBeNull] UALocalApplicationDiscoveryQuery right)
		{
			// Routes through the static object.Equals, which handles two nulls (true) and one null
			// (false) before calling the virtual Equals, so the operator never dereferences null
			// itself.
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
		public static bool operator !=([CanBeNull] UALocalApplicationDiscoveryQuery left, [CanBeNull] UALocalApplicationDiscoveryQuery right)
		{
			// Must stay the exact negation of the == operator so the pair agrees for null operands
			// as well.
			return !Equals(left, right);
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
			// Exact type comparison rather than "is", so a base-class query holding the same
			// settings never compares equal to this class, keeping equality symmetric.
			if (obj.GetType() != GetType()) return false;
			return Equals((UALocalApplicationDiscoveryQuery)obj);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals([CanBeNull] UALocalApplicationDiscoveryQuery other)
		{
			if (other is null) return false;
			// This class adds no state of its own, so equality is entirely the base comparison;
			// any field added here must be compared here and hashed in GetHashCode too.
			return base.Equals(other);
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
			// Kept consistent with Equals: both defer wholly to the base, so equal instances hash
			// alike.
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns a new object that is a copy of this instance.
		/// </summary>
		public override object Clone()
		{
			// Clone goes through the clone constructor, so the copy is whatever the base copy
			// constructor produces; no extra state exists to copy here.
			return DeepClone();
		}

		/// <summary>
		/// Serializes this instance into <see cref="SerializationInfo"/>.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));

			// Nothing is added beyond the base data; the private deserialization constructor
			// likewise reads only the base data, so the two stay symmetric.
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// [For internal use] Represents the object as a user-friendly display string.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UALocalApplicationDiscoveryQuery.DisplayString => ToString();

		/// <summary>
		/// When overridden in a derived class, reads the element of the XML from the specified <see cref="XmlReader"/>.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader)
		{
			// No elements of its own; the XML form is exactly the base form, mirroring
			// WriteXmlElement.
			base.ReadXmlElement(reader);
		}

		/// <summary>
		/// When overridden in a derived class, writes the element or child elements to the specified
		/// <see cref="XmlWriter"/>.
		/// </summary>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// Must stay in step with ReadXmlElement: anything written here has to be read back
			// there in the same order.
			base.WriteXmlElement(writer);
		}

		/// <summary>
		/// Returns a clone of this instance.
		/// </summary>
		[NotNull]
		private UALocalApplicationDiscoveryQuery DeepClone()
		{
			return new UALocalApplicationDiscoveryQuery(this);
		}

		/// <summary>
		/// Returns an instance of the <see cref="Type"/> class.
		/// </summary>
		/// <returns>Type information for an object class from a type library.</returns>
		Type _UALocalApplicationDiscoveryQuery.GetType()
		{
			return GetType();
		}

	}
}
