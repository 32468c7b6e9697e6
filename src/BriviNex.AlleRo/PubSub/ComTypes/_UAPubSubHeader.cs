using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
#pragma warning disable 1591 // Disable missing XML comment warning
	/// <summary>
	/// Header of a received message, exposed to COM. MembersFrom copies the locator members first,
	/// and the header-only members follow them. This preserves the locator vtable prefix, so that
	/// order must not change.
	/// </summary>
	[CLSCompliant(false), ComVisible(true)]
	[Guid("34C0B10D-C825-4302-9B07-F9FACEC9CB90"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.Specific)]
	[MembersFrom(typeof(_UAPubSubLocators))]
	[Description("Contains header information of the received PubSub message.")]
	public interface _UAPubSubHeader
	{
		/// <summary>
		///   Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///   A string that represents the current object.
		/// </returns>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
#pragma warning disable 109
		new string ToString();
#pragma warning restore 109

		/// <summary>
		///   Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		///   true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([CanBeNull] object obj);

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current object.
		/// </returns>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		///   Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		///   The <see cref="System.Type"/> instance that represents the exact runtime type of the current instance.
		/// </returns>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
#pragma warning disable 109
		new Type GetType();
#pragma warning restore 109

		/// <summary>
		///   The display string for the current object.
		/// </summary>
		[CanBeNull]
		[ImplementedThrough(typeof(object), "ToString")]
		[DispId(0)]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound COM callers. It is backed by
			// object.ToString.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of the current instance.
		/// </returns>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		///   Identifies the dataset writer.
		/// </summary>
		int DataSetWriterId
		{
			// Unlike the locator interface, no ValueLimits or Throws attribute is declared here,
			// so the range is not stated on this interface.
			[Description("Identifies the dataset writer.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The name of the dataset writer.
		/// </summary>
		[NotNull]
		string DataSetWriterName
		{
			[Description("The name of the dataset writer.")]
			get;
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether the dataset writer Id is included in the dataset data.
		/// </summary>
		bool HasDataSetWriterId
		{
			// The Has* flags report whether a field was present in the received message. A default
			// Id or an empty name alone does not mean the field was absent.
			[Description("Determines whether the dataset writer Id is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Determines whether the dataset writer name is included in the dataset data.
		/// </summary>
		bool HasDataSetWriterName
		{
			[Description("Determines whether the dataset writer name is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Determines whether the publisher Id is included in the dataset data.
		/// </summary>
		bool HasPublisherId
		{
			[Description("Determines whether the publisher Id is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Determines whether the writer group Id is included in the dataset data.
		/// </summary>
		bool HasWriterGroupId
		{
			[Description("Determines whether the writer group Id is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Determines whether the writer group name is included in the dataset data.
		/// </summary>
		bool HasWriterGroupName
		{
			[Description("Determines whether the writer group name is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Identifies the publisher.
		/// </summary>
		[NotNull]
		UAPublisherId PublisherId
		{
			// The publisher Id is declared NotNull. HasPublisherId, not a null value, tells
			// whether it was actually present in the message.
			[Description("Identifies the publisher.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Identifies the writer group.
		/// </summary>
		int WriterGroupId
		{
			[Description("Identifies the writer group.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The name of the writer group.
		/// </summary>
		[NotNull]
		string WriterGroupName
		{
			[Description("The name of the writer group.")]
			get;
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <returns>
		///   A value that indicates the relative order of the objects being compared. The return value has these meanings: Less than zero: This instance precedes <paramref name="other"/> in the sort order.  Zero: This instance occurs in the same position in the sort order as <paramref name="other"/>. Greater than zero: This instance follows <see paramref="other"/> in the sort order. 
		/// </returns>
		[Description("Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.")]
		int CompareTo([CanBeNull] object other);

		/// <summary>
		///   Determines whether the data is compressed.
		/// </summary>
		bool Compressed
		{
			[Description("Determines whether the data is compressed.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Version information about the configuration of the dataset metadata.
		/// </summary>
		[NotNull]
		UAConfigurationVersion ConfigurationVersion
		{
			[Description("Version information about the configuration of the dataset metadata.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The globally unique identifier of the class of the dataset.
		/// </summary>
		[VBScriptCompatible(false)]
		Guid DataSetClassId
		{
			// A Guid cannot be marshaled to VBScript, so DataSetClassIdString provides the same
			// value as text for those clients.
			[Description("The globally unique identifier of the class of the dataset.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The globally unique identifier of the class of the dataset, expressed as a string.
		/// </summary>
		[NotNull]
		string DataSetClassIdString
		{
			[Description("The globally unique identifier of the class of the dataset, expressed as a string.")]
			get;
			// A null argument is allowed. Both properties represent the same identifier, so
			// setting one is expected to change the other.
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether the data is encrypted.
		/// </summary>
		bool Encrypted
		{
			[Description("Determines whether the data is encrypted.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether there is a (non-null) configuration version in the dataset.
		/// </summary>
		bool HasConfigurationVersion
		{
			[Description("Determines whether there is a (non-null) configuration version in the dataset.")]
			get;
		}

		/// <summary>
		///   Determines whether the dataset class Id is included in the dataset data.
		/// </summary>
		bool HasDataSetClassId
		{
			[Description("Determines whether the dataset class Id is included in the dataset data.")]
			get;
		}

		/// <summary>
		///   Determines whether dataset origin is present.
		/// </summary>
		bool HasOrigin
		{
			[Description("Determines whether dataset origin is present.")]
			get;
		}

		/// <summary>
		///   The name of the message mapping, if known.
		/// </summary>
		[NotNull]
		string MessageMappingName
		{
			[Description("The name of the message mapping, if known.")]
			get;
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Indicates the origin of the dataset (the type and semantics depend on the transport used).
		/// </summary>
		[NotNull]
		Object Origin
		{
			// The runtime type of this value varies by transport, so callers must check its type
			// before using it. HasOrigin tells whether it was present.
			[Description("Indicates the origin of the dataset (the type and semantics depend on the transport used).")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether the dataset message is retained by the server.
		/// </summary>
		bool Retain
		{
			[Description("Determines whether the dataset message is retained by the server.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether the data is signed.
		/// </summary>
		bool Signed
		{
			[Description("Determines whether the data is signed.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The name of the transport mapping, if known.
		/// </summary>
		[NotNull]
		string TransportMappingName
		{
			[Description("The name of the transport mapping, if known.")]
			get;
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Sets the origin of the dataset (the type and semantics depend on the transport used).
		/// </summary>
		[Description("Sets the origin of the dataset (the type and semantics depend on the transport used).")]
		void SetOrigin([NotNull] Object value);
	}
#pragma warning restore 1591
}
