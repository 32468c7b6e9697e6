using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes
{
	#region Restricted interface

	/// <summary>
	/// Contains parameters for OPC UA Complex Data plug-in.
	/// </summary>
	[System.CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("2CBDA1F2-B1D6-4D92-A9D0-DE86F91F868D")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFromAttribute(typeof(BriviNex.EasyOpc.UA.ComplexData.ComTypes._UAComplexDataParameters))]
	[InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
	[Description(@"Contains parameters for OPC UA Complex Data plug-in.")]
	public interface _UAComplexDataPluginParameters
	{
		#region Properties

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			// DispId 0 makes DisplayString the default member, so late-bound scripting clients
			// read it when the object is used as a value.
			[Description(@"The display string for the current object.")]
			get;
		}

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			// StandardName is empty, not null, when no standard combination matches, although a
			// null may be assigned through the setter.
			[Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// Accepting null here while the getter is NotNull means the implementation must turn
			// null into an empty name.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether the plug-in will try to resolve the data type encoding IDs if they are missing.
		/// </summary>
		bool TryResolveMissingDataTypeEncodingIds
		{
			// These flags are plain booleans with no range; each combination of them is a valid
			// parameter set.
			[Description(@"Determines whether the plug-in will try to resolve the data type encoding IDs if they are missing.")]
			get;
			set;
		}

		/// <summary>
		/// Determines whether the data type model provider will be for this client only.
		/// </summary>
		bool IsolatedDataTypeModelProvider
		{
			// Isolating the provider keeps its data type model for this client only instead of
			// sharing it.
			[Description(@"Determines whether the data type model provider will be for this client only.")]
			get;
			set;
		}

		/// <summary>
		/// Determines whether the data type model provider will use this client for its own operations.
		/// </summary>
		bool ThisClientForProviderOperations
		{
			// When set, the provider performs its own operations through this client rather than
			// through another one.
			[Description(@"Determines whether the data type model provider will use this client for its own operations.")]
			get;
			set;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[Description(@"Returns a string that represents the current object.")]
		[CanBeNull]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description(@"Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description(@"Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description(@"Gets the Type of the current instance.")]
		[ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description(@"Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();

		#endregion
	}

	#endregion

}
