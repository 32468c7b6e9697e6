/*
 * Declares the COM-visible contract for browse settings: the reference directions, reference type
 * ids, subtype inclusion and node classes that select which nodes browsing returns. StandardName
 * gives a symbolic name for a recognized combination of these settings. ImplyEmptyResult reports a
 * fact derived from the current settings, and CombineWith merges another parameter set into this
 * one. The IUnknown-based vtable follows declaration order, so members must not be reordered or
 * inserted.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UABrowseParameters

	/// <summary>
	/// Specifies which nodes will be returned by browsing the OPC server's address space.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("Specifies which nodes will be returned by browsing the OPC server's address space.")]
	[Guid("C1524019-718E-4D03-AA7B-A00D5A32D7BD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Standard)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UABrowseParameters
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
		System.Type GetType();
	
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
		/// The getter is marked never to throw and never to return null. The setter accepts null
		/// but is marked to throw ArgumentException for a name it rejects.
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

		/// <summary>
		/// The setter is marked to throw InvalidEnumArgumentException for a value that
		/// UABrowseDirections does not define.
		/// </summary>
		UABrowseDirections BrowseDirections
		{
			[Description("Specifies the directions of the references to return.")]
			get;

			[Throws(typeof(InvalidEnumArgumentException))]
			set;
		}

		/// <summary>
		/// This property is read-only because its value is derived from the other settings rather
		/// than stored on its own.
		/// </summary>
		bool ImplyEmptyResult
		{
			[Description("Determines whether these browse parameters would imply an empty result set.")]
			get;
		}

		bool IncludeSubtypes
		{
			[Description("Determines whether subtypes of the specified reference type should be returned by the browsing.")]
			get;

			set;
		}

		UANodeClass NodeClasses
		{
			[Description("Specifies which node classes will be returned by the browsing.")]
			get;

			set;
		}

		/// <summary>
		/// Both the list and its items are declared non-null, and assigning a null list is marked
		/// to throw ArgumentNullException.
		/// </summary>
		[ItemNotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeIdCollection ReferenceTypeIds
		{
			[Description("Specifies which node classes will be returned by the browsing.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// The argument is typed object, so a value of the wrong kind surfaces at run time as
		/// InvalidCastException and null surfaces as ArgumentNullException, both as marked here.
		/// </summary>
		[Description("Combines given browse parameters with current browse parameters.")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidCastException))]
		void CombineWith([NotNull] object other);
	}

	#endregion
}
