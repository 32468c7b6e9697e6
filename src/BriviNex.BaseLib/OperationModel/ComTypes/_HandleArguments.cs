/*
 * COM interface for operation arguments that carry an integer handle. It repeats the
 * _OperationArguments members in the same order and then appends Handle. Because the interface is
 * IUnknown-based, slot positions follow declaration order, so the shared members must stay aligned
 * with the base list. The associated state can be set either through the State property or through
 * SetState.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Holds an integer handle as an argument to some operation.
	/// </summary>
	/// ----------------------------------------------------------------------------------------------------

	[Description("Holds an integer handle as an argument to some operation.")]
	[System.Runtime.InteropServices.Guid("AB3E2956-96E8-402F-9042-1612269C93C4")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[InterfaceKind(ComInterfaceKind.Object)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_OperationArguments))]
	public interface _HandleArguments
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

		[CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// May be null. Besides this setter, SetState also assigns the associated object.
		/// </summary>
		[CanBeNull]
		object State
		{
			[Description("An arbitrary object associated with the Handle.")]
			get;
			set;
		}

		/// <summary>
		/// The declared return type is OperationArguments, so a caller that needs Handle on the
		/// copy must cast it.
		/// </summary>
		[Description("Creates a new object that is a memberwise copy of the current instance.")]
		[NotNull]
		OperationArguments MemberwiseClone();

		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Plain read-write integer. This contract states no range, so zero and negative values are
		/// not excluded.
		/// </summary>
		int Handle
		{
			[Description("Gets or sets the integer handle that is an argument to the operation.")]
			get;
			set;
		}
	}
}
