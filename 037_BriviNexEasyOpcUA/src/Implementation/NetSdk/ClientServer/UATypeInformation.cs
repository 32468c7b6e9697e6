/*
 * An immutable record that pairs a UA data type node id and a value rank with the .NET element
 * type. All three values are set once in the constructor and exposed through read-only properties.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{
	internal class UATypeInformation
	{
		/// <summary>
		/// DebuggerBrowsable Never hides the backing fields, so a debugger shows only the matching
		/// properties.
		/// </summary>
		[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly UANodeId _dataTypeId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int _valueRank;

		[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Type _elementType;

		public UATypeInformation([NotNull] UANodeId dataTypeId, int valueRank, [NotNull] Type elementType)
		{
			_dataTypeId = dataTypeId;
			_valueRank = valueRank;
			_elementType = elementType;
		}

		[NotNull]
		public UANodeId DataTypeId
		{
			get { return _dataTypeId; }
		}

		public int ValueRank
		{
			get { return _valueRank; }
		}

		[NotNull]
		public Type ElementType
		{
			get { return _elementType; }
		}

		public override string ToString()
		{
			// For example, element type System.Double with value rank 1 gives "System.Double <- ",
			// then the node id's text, then ", 1".
			return string.Format("{0} <- {1}, {2}", ElementType, DataTypeId, ValueRank);
		}

		#region Invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion // Invariant
	}
}
