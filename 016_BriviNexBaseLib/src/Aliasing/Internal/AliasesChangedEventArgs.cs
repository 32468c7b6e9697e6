using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Aliasing.Internal
{
	/// <summary>
	/// Contains arguments of aliases-changed events.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public class AliasesChangedEventArgs : EventArgs
	{
		// Constructors
		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="aliasChangedNotifications">Description of the changed aliases.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasesChangedEventArgs([ElementsNotNull] [NotNull] AliasChangedNotification[] aliasChangedNotifications)
		{
			// The array is checked for a null reference and for null elements and then kept as
			// given, so every element read from the property is non-null.
			this.AliasChangedNotifications = Always.PassThroughAllNonNull(aliasChangedNotifications,
				nameof(aliasChangedNotifications));
		}

		// Public instance properties
		/// <summary>
		/// Gets the collection of alias-change notifications.
		/// </summary>
		[Public]
		[ElementsNotNull]
		[NotNull]
		[ThrowsNothing]
		public AliasChangedNotification[] AliasChangedNotifications { get; }
	}
}
