/*
 * Declares the COM-visible contract for a filter field object that holds a single
 * UASimpleAttributeOperand, along with the copy, state and display members it shares with other
 * operation arguments. The interface is IUnknown-based, so COM clients bind to its members by
 * vtable slot in declaration order. Adding, removing or reordering members therefore breaks
 * compiled clients, and the Guid must stay fixed for the same reason. Object methods such as
 * ToString and Equals are redeclared so they get slots too, and an implementing class satisfies
 * them with its inherited public members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Filtering;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UAAttributeField

	/// <summary>
	/// A field referring an attribute.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("A field referring an attribute.")]
	[Guid("B98ECAAE-4281-4BF3-B05B-946CDB30897F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Standard)]
	[MembersFrom(typeof(_OperationArguments))]
	public interface _UAAttributeField
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();
	
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);
	
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();
		
		// "For applications using late binding, we recommend that System.Runtime.InteropServices.DispIdAttribute should
		// be explicitly applied to the get and set accessor methods of properties." http://msdn.microsoft.com/en-us/library/dd409393.aspx
		
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		Type GetType();
	
		/// <summary>
		/// DispId 0 is the dispatch ID that late-bound automation clients treat as an object's
		/// default value, so referring to the object without a member name yields this display
		/// string.
		/// </summary>
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull, DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// State can be written either through this setter or through the SetState method, which
		/// takes the same nullable object.
		/// </summary>
		[CanBeNull]
		object State
		{
			[Description("An arbitrary object associated with the Handle.")]
			get; set;
		}

		/// <summary>
		/// MemberwiseClone returns the OperationArguments type, unlike Clone, which returns object,
		/// and both are declared non-null.
		/// </summary>
		[Description("Creates a new object that is a memberwise copy of the current instance.")]
		[NotNull]
		OperationArguments MemberwiseClone();

		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Operand is declared non-null, and assigning null is marked to fail with
		/// ArgumentNullException rather than leave the field without an operand.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand Operand
		{
			[Description("The simple attribute operand to which this field refers.")]
			get; set;
		}
	}

	#endregion
}
