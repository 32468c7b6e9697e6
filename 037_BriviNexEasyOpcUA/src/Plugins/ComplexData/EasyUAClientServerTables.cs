/*
 * Exposes an OPC UA server's namespace table by reading it through an injected client, for both
 * .NET and COM callers. The COM-facing members only convert their loosely typed arguments and
 * forward to the typed interface methods, so the endpoint check and the read logic exist in one
 * place.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{
	/// <summary>
	/// Provides access to OPC UA server tables via a client.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._EasyUAServerTables))]
	[Description("Provides access to OPC UA server tables via a client.")]
	[ComVisible(true)]
	[Guid("EEE6F64F-325C-4EB4-ADF3-B492370941D5")]
	public sealed class EasyUAClientServerTables : IEasyUAServerTables, ComTypes._EasyUAServerTables
	{
		/// <summary>
		/// Null is rejected by the debug assertion and by the runtime check, which also applies in
		/// release builds.
		/// </summary>
		public EasyUAClientServerTables([NotNull] IEasyUAClient client)
		{
			Debug.Assert(client != null);
			Always.RequiresNotNull(client, nameof(client));
			this.Client = client;
		}

		#region IEasyUAServerTables Members

		public ValueResult<string[]> GetNamespaceTable(UAEndpointDescriptor endpointDescriptor)
		{
			Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			// The namespace array is ordered so that an OPC UA namespace index is its position in
			// this array.
			return Client.ReadOneValueNonNull<string[]>(endpointDescriptor, UAVariableIds.Server_NamespaceArray);
		}

		#endregion

		#region Privates

		/// <summary>
		/// Set once in the constructor and used by every read.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly IEasyUAClient Client;

		#endregion

		#region ComTypes._EasyUAServerTables members

#pragma warning disable 108

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._EasyUAServerTables.DisplayString { get { return ToString(); } }

#pragma warning restore 108

		ValueResult BriviNex.EasyOpc.UA.ComTypes._EasyUAServerTables.GetNamespaceTable(object endpointDescriptor)
		{
			Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			// An argument that is not a UAEndpointDescriptor fails this cast with an
			// InvalidCastException.
			return ((IEasyUAServerTables) this).GetNamespaceTable((UAEndpointDescriptor) endpointDescriptor);
		}

		Type ComTypes._EasyUAServerTables.GetType()
		{
			// Forwards to the runtime type so COM callers can reach object.GetType.
			return base.GetType();
		}
		#endregion
	}
}
