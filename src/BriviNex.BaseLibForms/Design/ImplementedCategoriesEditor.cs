using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
	/// <summary>
	/// UI type editor for implemented categories.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class ImplementedCategoriesEditor : CollectionEditor2
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ImplementedCategoriesEditor"/> class.
		/// </summary>
		public ImplementedCategoriesEditor()
			: base(typeof(Collection<Guid>))
		{
			// Disable ordering for set.
			Parameters.SupportOrdering = false;
			// Ordering stays off because category identifiers form a set, though the backing
			// Collection itself does not prevent duplicates.
			Parameters.Title = "Implemented Categories Editor";
		}

		#endregion Construction
	}
}
