/*
 * COM interface for a network address held as a resource descriptor. It repeats the full member
 * list of _NetworkAddress in the same order and then adds ResourceDescriptor. It is declared as
 * IUnknown-based and derives from no interface, so its slot layout comes from declaration order
 * alone. Any member added to _NetworkAddress therefore has to be copied here at the same position,
 * before ResourceDescriptor. If it is not, the slot of ResourceDescriptor moves and clients built
 * against the old layout call the wrong member.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Networking.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Represents network address information in the form of a resource descriptor, enhanced with
	/// a display string.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[System.ComponentModel.Description(
		"Represents network address information in the form of a resource descriptor (URL string).")]
	[System.Runtime.InteropServices.Guid("0AD6BDF4-58E4-4C74-AFE3-86DE3A48467B")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_NetworkAddress))]
	public interface _ResourceAddress
	{
		[NotNull]
		[System.ComponentModel.Description("Returns a string that represents the current object.")]
		string ToString();

		[System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		[System.ComponentModel.Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[CanBeNull]
		[System.ComponentModel.Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// Default value member for COM (dispatch ID 0), tied to object.ToString, and it may be
		/// null.
		/// </summary>
		[CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			[System.ComponentModel.Description("The display string for the current object.")]
			get;
		}

		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		[CanBeNull]
		string InterfaceName
		{
			[System.ComponentModel.Description("The name of the network interface used for the communication.")]
			get;
			set;
		}

		bool IsNull
		{
			[System.ComponentModel.Description("Determines whether this network address is null.")]
			get;
		}

		/// <summary>
		/// The annotation allows a null result, so callers check it before use.
		/// </summary>
		[CanBeNull]
		[System.ComponentModel.Description("The current network address expressed as resource address.")]
		ResourceAddress AsResourceAddress();

		/// <summary>
		/// Never null. The test annotation records that assigning null is expected to throw
		/// ArgumentNullException, so the setter refuses null instead of clearing the value.
		/// </summary>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		ResourceDescriptor ResourceDescriptor
		{
			[System.ComponentModel.Description("The resource associated with this network address.")]
			get;
			set;
		}
	}
}
