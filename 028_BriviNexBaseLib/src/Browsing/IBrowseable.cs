namespace BriviNex.BaseLib.Browsing
{
	using System;
	using System.Collections.Generic;
#if CONTRACTS_FULL
	using System.Diagnostics.Contracts;
#endif
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	#region Interface IBrowseable
	[CLSCompliant(true)]
	[ComVisible(false)]
#if CONTRACTS_FULL
	[ContractClass(typeof(IBrowseableContract))]
#endif

	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
	public interface IBrowseable
	{
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		void BrowseBranches([NotNull] object parentNode, [CanBeNull] object nodeFilter,
			[NotNull] out IEnumerable<object> branches, [NotNull] out IEnumerable<Exception> exceptions);

		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		void BrowseLeaves([NotNull] object parentNode, [CanBeNull] object nodeFilter,
			[NotNull] out IEnumerable<object> leaves, [NotNull] out IEnumerable<Exception> exceptions);

		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		void CreateNode([NotNull] object parentNode, [NotNull] Type type, [NotNull] string name,
			[CanBeNull] out object node, [CanBeNull] out Exception exception);

		[NotNull]
		IEnumerable<Type> GetAddableBranchTypes([NotNull] object parentNode);

		[NotNull]
		IEnumerable<Type> GetAddableLeafTypes([NotNull] object parentNode);

		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		void HasChildren([NotNull] object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
			[NotNull] out IEnumerable<Exception> exceptions);

		void InvalidateCache([NotNull] object parentNode);

		bool IsBranch([CanBeNull] object parentNode, [NotNull] object node);

		bool IsLeaf([CanBeNull] object parentNode, [NotNull] object node);

		bool IsSelectable([CanBeNull] object parentNode, [NotNull] object node);

		bool MatchNode([CanBeNull] object parentNode, [NotNull] object nodeA, [NotNull] object nodeB);
	}
	#endregion
}
