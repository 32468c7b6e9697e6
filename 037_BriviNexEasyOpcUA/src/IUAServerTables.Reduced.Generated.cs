using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA
{
	#region Restricted interface

	/// <summary>
	/// Provides access to OPC UA server tables.
	/// </summary>
	[ComVisible(false)]
	[Description(@"Provides access to OPC UA server tables.")]
	public interface IEasyUAServerTables
	{
		#region Methods

		/// <summary>
		/// Retrieves an array with namespace URI strings (namespace table) for the specified server.
		/// </summary>
		/// <param name="endpointDescriptor">
		/// A <see cref="UAEndpointDescriptor"/> structure that identifies the OPC UA endpoint.
		/// </param>
		/// <returns>
		/// A <see cref="ValueResult{T}"/> object containing an array of strings with namespace URIs.
		/// </returns>
		[Throws(typeof(ArgumentNullException))]
		[NotNull]
		BriviNex.BaseLib.OperationModel.Generic.ValueResult<string[]> GetNamespaceTable(
			[JetBrains.Annotations.NotNullAttribute] UAEndpointDescriptor endpointDescriptor);

		#endregion
	}

	#endregion

}
namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Restricted interface

	/// <summary>
	/// Provides access to OPC UA server tables.
	/// </summary>
	[System.CLSCompliant(false)]
	[ComVisible(true)]
	[Guid("EBC0E09E-8B2D-4629-99D2-2FAA6F937E96")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[MembersFromAttribute(typeof(BriviNex.EasyOpc.UA.IEasyUAServerTables))]
	[InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
	[Description(@"Provides access to OPC UA server tables.")]
	public interface _EasyUAServerTables
	{
		#region Methods

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description(@"Gets the Type of the current instance.")]
		[ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		[ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			// The description sits on the getter so scripting tools show it for the property read.
			[Description(@"The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Retrieves an array with namespace URI strings (namespace table) for the specified server.
		/// </summary>
		[return: CanBeNull]
		[Description(@"Retrieves an array with namespace URI strings (namespace table) for the specified server.")]
		BriviNex.BaseLib.OperationModel.ValueResult GetNamespaceTable([NotNull] object endpointDescriptor);

		#endregion
	}

	#endregion

}
