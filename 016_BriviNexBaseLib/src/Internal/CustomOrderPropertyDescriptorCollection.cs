/*
 * Wraps a fixed list of property descriptors and swaps a property grid's display-name sort for the
 * comparer given at construction; any other comparer gets the standard sort.
 */
using System.Collections;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{

	internal class CustomOrderPropertyDescriptorCollection : PropertyDescriptorCollection
	{
		[NotNull]
		private readonly IComparer _comparer;

		public CustomOrderPropertyDescriptorCollection([NotNull] [ElementsNotNull] PropertyDescriptor[] properties, [NotNull] IComparer comparer)
			: base(Check.PassThroughAllNonNull(properties, nameof(properties)))
		{
			_comparer = comparer;
		}


		/// <summary>
		/// The match is on the comparer's type name alone, so any class named
		/// DisplayNameSortComparer, in any namespace, is redirected to _comparer.
		/// </summary>
		[ElementsNotNull]
		public override PropertyDescriptorCollection Sort([NotNull] IComparer comparer)
		{
			// Strange, property grid uses display name comparer instead of the one we supplied via property descriptors.
			if (comparer.GetType().Name == "DisplayNameSortComparer")
				return Sort(_comparer);

			// Standard implementation
			return base.Sort(comparer);
		}

		[UsedImplicitly]
		private void ObjectInvariant() { }

	}
}
