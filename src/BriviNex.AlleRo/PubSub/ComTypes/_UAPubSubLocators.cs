using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
#pragma warning disable 1591 // Disable missing XML comment warning
	/// <summary>
	/// Locators that identify the source of a message, exposed to COM. Their vtable order forms the
	/// prefix of the header interface, so a change here must be mirrored in the header interface.
	/// </summary>
	[CLSCompliant(false), ComVisible(true)]
	[Guid("0D4EB582-A52A-4951-B9CF-46B79B21AA6B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), MembersFrom(typeof(_Info))]
	[InterfaceKind(ComInterfaceKind.Specific)]
	[Description("Contains PubSub locator information.")]
	public interface _UAPubSubLocators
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
		[ValueLimits(0, UInt16.MaxValue)]
		int DataSetWriterId
		{
			// Valid values run from 0 to 65535, the unsigned 16-bit range carried in an int
			// because that type is easier to use from COM. For example, 65536 is rejected.
			[Description("Identifies the dataset writer.")]
			get;
			// A value outside the 0 to 65535 range throws ArgumentOutOfRangeException instead of
			// being truncated.
			[Throws(typeof(ArgumentOutOfRangeException))]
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
			set;
		}

		/// <summary>
		///   Determines whether the dataset writer Id is included in the dataset data.
		/// </summary>
		bool HasDataSetWriterId
		{
			// These flags report presence in the data. They cannot be inferred from a zero Id or
			// an empty name.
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
			[Description("Identifies the publisher.")]
			get;
			// Unlike the Ids, the publisher Id has no range limit declared on its setter.
			set;
		}

		/// <summary>
		///   Identifies the writer group.
		/// </summary>
		[ValueLimits(0, UInt16.MaxValue)]
		int WriterGroupId
		{
			[Description("Identifies the writer group.")]
			get;
			// This setter has the same 0 to 65535 rule and throws ArgumentOutOfRangeException when
			// the value is out of range.
			[Throws(typeof(ArgumentOutOfRangeException))]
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
	}
#pragma warning restore 1591
}
