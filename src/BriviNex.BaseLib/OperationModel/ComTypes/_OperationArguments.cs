/*
 * Base COM interface for an operation's arguments. It declares the System.Object members again,
 * because an IUnknown-based interface does not inherit them. It adds a display string, two copy
 * operations and an arbitrary associated state object. _HandleArguments repeats this list in the
 * same order and adds its own member, so changes made here have to be copied there at the same
 * position.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Holds arguments of an operation.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[Description("Holds arguments of an operation.")]
	[System.Runtime.InteropServices.Guid("EEE67FFB-A7B3-43C3-8BD9-47F2805C529A")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Info))]
	public interface _OperationArguments
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// Default value member (dispatch ID 0), tied to object.ToString, and it may be null.
		/// </summary>
		[CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Returns object. MemberwiseClone below returns the typed OperationArguments instead.
		/// Neither is annotated as returning null.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// May be null. SetState assigns the same associated object.
		/// </summary>
		[CanBeNull]
		object State
		{
			[Description("An arbitrary object associated with the operation.")]
			get;
			set;
		}

		[Description("Creates a new object that is a memberwise copy of the current instance.")]
		[NotNull]
		OperationArguments MemberwiseClone();

		/// <summary>
		/// Equivalent in purpose to the State setter. Passing null is allowed.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);
	}
}
