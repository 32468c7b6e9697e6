/*
 * Edits a HashSet<T> through the list-based collection editor base, which is set up for List<T>
 * with ordering turned off. EditValue copies the set into a list, lets the base edit it, then
 * refills the original set from the result, returning a fresh set copy when the base hands back a
 * different list instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
	/// <summary>
	/// UI type editor for <see cref="HashSet{T}" />.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class HashSetEditor<T> : CollectionEditor2
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="HashSetEditor{T}"/> class.
		/// </summary>
		public HashSetEditor()
			: base(typeof(List<T>))
		{
			// Disable ordering for sets.
			Parameters.SupportOrdering = false;
			Parameters.Title = string.Format(CultureInfo.CurrentCulture, "{0} Set Editor (Unsorted)",
				CollectionItemType.Name);
		}

		#endregion Construction

		#region Public Methods

		/// <include file='Documentation_BaseLib3.xml' path='BaseLib/UIEditors/UITypeEditor[@name="EditValue"]/*' />
		[SecuritySafeCritical]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (value == null)
				return null;

			// A non-null value that is not a HashSet<T> makes this cast throw
			// InvalidCastException.
			HashSet<T> hashSet = (HashSet<T>)value;

			List<T> list = hashSet.ToList();

			List<T> newList = (List<T>)base.EditValue(context, provider, list);
			if (newList == null)
				return null;

			// Refilling in place collapses any duplicates the user entered, so an edited list [a,
			// a, b] leaves the set as {a, b}.
			hashSet.Clear();
			hashSet.UnionWith(newList);

			if (!ReferenceEquals(list, newList))
				return new HashSet<T>(hashSet);
			else
				return value;
		}

		#endregion Public Methods
	}
}
