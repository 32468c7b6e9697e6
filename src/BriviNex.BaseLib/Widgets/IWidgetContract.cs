using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Widgets
{
	// ReSharper disable once CheckNamespace

	[ContractClassFor(typeof(IWidget))]  // To support Code Contracts
	internal abstract class IWidgetContract : IWidget
	{
		#region Properties

		/// <summary>
		/// Can be used by the end user to store a user-defined string.
		/// </summary>
		public string CustomReference
		{
			// The getter promises callers a non-null string, so implementations must substitute an
			// empty value rather than return null.
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// ReSharper disable once AssignNullToNotNullAttribute
				return default(string);
			}
			// Null is rejected on assignment, which is what lets the getter promise a non-null
			// result.
			set { ContractUtils.RequiresNotNull(value, nameof(value)); }
		}

		#endregion
	}
}
