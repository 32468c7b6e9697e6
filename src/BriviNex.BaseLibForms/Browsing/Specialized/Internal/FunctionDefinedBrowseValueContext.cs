using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// Implements browse value context using a function.
	/// </summary>
	[ComVisible(false)]
	public class FunctionDefinedBrowseValueContext : IBrowseValueContext
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="amBrowsingFunction">The function defining the functionality.</param>
		public FunctionDefinedBrowseValueContext([NotNull] Func<object, bool> amBrowsingFunction)
		{
			// The function is checked when the object is built, so AmBrowsing never has to deal
			// with a missing delegate.
			Always.RequiresNotNull(amBrowsingFunction);

			_amBrowsingFunction = amBrowsingFunction;
		}

		#endregion

		#region Private Fields

		[NotNull]
		private readonly Func<object, bool> _amBrowsingFunction;

		#endregion

		#region IBrowseValueContext

		/// <summary>
		/// Tests whether the browse value context is performing browsing, in regards to provided value.
		/// </summary>
		/// <param name="value">The value for which the determination is performed.</param>
		/// <returns>
		/// True, if the browse value context is performing browsing, in regards to provided value., otherwise false.
		/// </returns>
		public bool AmBrowsing(object value)
		{
			// A null value is rejected before the delegate runs, so the function can assume its
			// argument is not null.
			Always.RequiresNotNull(value);

			return _amBrowsingFunction(value);
		}

		#endregion
	}
}
