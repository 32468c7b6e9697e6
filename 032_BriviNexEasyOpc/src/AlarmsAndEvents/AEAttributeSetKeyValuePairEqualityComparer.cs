/*
 * Compares pairs of a long key and a long array, treating the array as an unordered set. Keys must
 * match exactly. The arrays are then compared by the Int64ArraySetEqualityComparer held in the
 * field. GetHashCode XORs the key's hash with that set hash, so pairs that are equal also hash
 * alike.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Equality comparer for sets of attribute IDs. All attribute IDs are treated as 64b longs.
	/// </summary>
	class AEAttributeSetKeyValuePairEqualityComparer : IEqualityComparer<KeyValuePair<long, long[]>>
	{
		#region // Fields

		[NotNull]
		private readonly Int64ArraySetEqualityComparer _attributeIdSetEqualityComparer = new Int64ArraySetEqualityComparer();

		#endregion

		public bool Equals(KeyValuePair<long, long[]> x, KeyValuePair<long, long[]> y)
		{
			if (x.Key != y.Key)
				return false;

			// This check also covers two null arrays, so the next check only ever sees exactly one
			// null.
			if (ReferenceEquals(x.Value, y.Value))
				return true;

			if (x.Value == null || y.Value == null)
				return false;

			return _attributeIdSetEqualityComparer.Equals(x.Value, y.Value);
		}

		public int GetHashCode(KeyValuePair<long, long[]> obj)
		{
			return
				obj.Key.GetHashCode() ^
				(obj.Value != null ? _attributeIdSetEqualityComparer.GetHashCode(obj.Value) : 0) ^
				0;
		}

		#region // Validation support

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_attributeIdSetEqualityComparer != null);
		}

		#endregion
	}
}
