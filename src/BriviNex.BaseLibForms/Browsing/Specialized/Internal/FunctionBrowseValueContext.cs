using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// A context for browsing values of a type defined by a specific function.
	/// </summary>
	// ncrunch: no coverage start ("Used automagically by ValueBrowser controls without having to be otherwise executed")
	[ComVisible(false)]
	public class FunctionBrowseValueContext : IBrowseValueContext
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="amBrowsingFunction">Function returning an indication of whether the passed value indeed is browsable.</param>
		public FunctionBrowseValueContext([NotNull] Func<object, bool> amBrowsingFunction)
		{
			// A null predicate is rejected here so that AmBrowsing can invoke the stored function
			// without a null check of its own.
			Always.RequiresNotNull(amBrowsingFunction, nameof(amBrowsingFunction));
			_amBrowsingFunction = amBrowsingFunction;
		}

		#endregion

		#region Private Fields

		[NotNull]
		private readonly Func<object, bool> _amBrowsingFunction;

		#endregion

		#region IBrowseValueContext Members

		public bool AmBrowsing(object value)
		{
			// Null values are rejected before the predicate runs, so the supplied function is only
			// ever called with a non-null argument.
			Always.RequiresNotNull(value, nameof(value));
			return _amBrowsingFunction(value);
		}
		#endregion
	}
	// ncrunch: no coverage end
}
