/*
 * COM interface for a network address object. It derives only from IUnknown and inherits none of
 * the System.Object members, so ToString, Equals, GetHashCode and GetType are declared again to
 * make the implementing class's versions callable by COM clients. On top of those it offers a
 * read-only display string, a copy operation, a writable interface name, a null test and a
 * conversion to ResourceAddress. Members of an IUnknown-based interface are laid out in
 * declaration order, so reordering them changes the slots that compiled COM clients call.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Networking.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Represents network address information that transcends lower-level network protocols.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[System.ComponentModel.Description("Represents network address information.")]
	[System.Runtime.InteropServices.Guid("579BA61E-2634-4EC6-A568-E666382D243F")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Info))]
	public interface _NetworkAddress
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
		/// Dispatch ID 0 makes this the default value member for COM callers. The attribute ties
		/// its text to object.ToString, yet it is still allowed to be null.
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

		/// <summary>
		/// Unlike the other members, this one is writable, and its value may be null.
		/// </summary>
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
		/// May return null, so callers have to check the result before they use it.
		/// </summary>
		[CanBeNull]
		[System.ComponentModel.Description("The current network address expressed as resource address.")]
		ResourceAddress AsResourceAddress();
	}
}
