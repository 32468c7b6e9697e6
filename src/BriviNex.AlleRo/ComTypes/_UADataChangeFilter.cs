/*
 * Declares the COM-visible contract for a data change filter made of three settings: the deadband
 * type, the deadband value it applies to, and the trigger. The enum setters are marked to throw
 * InvalidEnumArgumentException, and the value setter is marked to throw
 * ArgumentOutOfRangeException. The IUnknown-based vtable follows declaration order, so members
 * must not be reordered.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UADataChangeFilter

	/// <summary>
	/// Defines the conditions under which a data change notification should be reported.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("Defines the conditions under which a data change notification should be reported.")]
	[Guid("D0141446-A931-4514-A25E-2C9FF10B527E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Standard)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UADataChangeFilter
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
		/// The StandardName getter is marked never to throw, while its setter accepts null and is
		/// marked to throw ArgumentException.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			[ThrowsNothing]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		UADeadbandType DeadbandType
		{
			[Description("A value that defines the Deadband type and behavior.")]
			get;

			[Throws(typeof(InvalidEnumArgumentException))]
			set;
		}

		/// <summary>
		/// ValueLimits bounds the value to 0.0 through Double.MaxValue. Setting -0.5, for example,
		/// falls below the lower limit, which the setter marks with ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(0.0, Double.MaxValue)]
		double DeadbandValue
		{
			[Description("The value of absolute or percent deadband.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Like the DeadbandType setter, the Trigger setter is marked to throw
		/// InvalidEnumArgumentException for a value its enum does not define.
		/// </summary>
		UADataChangeTrigger Trigger
		{
			[Description("Specifies the conditions under which a data change notification should be reported.")]
			get;

			[Throws(typeof(InvalidEnumArgumentException))]
			set;
		}
	}

	#endregion
}
