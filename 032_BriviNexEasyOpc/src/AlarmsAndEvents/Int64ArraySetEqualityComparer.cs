using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	/// <summary>
	/// Equality comparer for sets of attribute IDs. All attribute IDs are treated as 64b longs.
	/// </summary>
	class Int64ArraySetEqualityComparer : IEqualityComparer<long[]>
	{
		#region // IEqualityComparer<long[]> Members

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public bool Equals([NotNull] long[] x, [NotNull] long[] y)
		{
			NoContract.RequiresNotNull(x, nameof(x));
			NoContract.RequiresNotNull(y, nameof(y));
			// Duplicates and order are ignored, so {1,2,2} equals {2,1}.
			var setX = new HashSet<long>(x);
			var setY = new HashSet<long>(y);
			return setX.SetEquals(setY);
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public int GetHashCode([NotNull] long[] obj)
		{
			NoContract.RequiresNotNull(obj, nameof(obj));
			// XOR of the truncated distinct values ignores order and duplicates, consistent with
			// Equals. For example, {1,2} gives 3, and {1,1,2}
			// also gives 3.
			return ((IEnumerable<long>) obj).Distinct().Aggregate<long, Int32>(0, (current, value) => (current ^ (int) value));
		}

		#endregion
	}
}
