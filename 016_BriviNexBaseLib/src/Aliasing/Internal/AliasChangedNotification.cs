using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Aliasing.Internal
{
	/// <summary>
	/// Implements a notification of an alias change.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public class AliasChangedNotification
	{
		// Constructors
		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="oldAliasName">Name of the old alias.</param>
		/// <param name="newAliasName">Name of the new alias.</param>
		/// <param name="valueChanged">If set to <c>true</c>, the value has changed.</param>
		/// <param name="aliasMetadataChanged">If set to <c>true</c>, the metadata has changed.</param>
		[Throws(typeof(ArgumentNullException))]
		public AliasChangedNotification([NotNull] string oldAliasName, [NotNull] string newAliasName,
			bool valueChanged, bool aliasMetadataChanged)
		{
			// Both names are checked before any property is set, so a null name throws and never
			// yields a half-built notification.
			Always.RequiresNotNull(oldAliasName, nameof(oldAliasName));
			Always.RequiresNotNull(newAliasName, nameof(newAliasName));

			// A rename reports two different names, while an in-place change can repeat one name
			// in both; the two flags are independent of any rename.
			this.AliasMetadataChanged = aliasMetadataChanged;
			this.NewAliasName = newAliasName;
			this.OldAliasName = oldAliasName;
			this.ValueChanged = valueChanged;
		}

		// Public instance properties
		/// <summary>
		/// Gets a value indicating whether alias metadata was changed.
		/// </summary>
		[Public]
		[ThrowsNothing]
		public bool AliasMetadataChanged { get; }

		/// <summary>
		/// Gets the name of the new alias.
		/// </summary>
		[Public]
		[ThrowsNothing]
		[NotNull]
		public string NewAliasName { get; }

		/// <summary>
		/// Gets the name of the old alias.
		/// </summary>
		[Public]
		[ThrowsNothing]
		[NotNull]
		public string OldAliasName { get; }

		/// <summary>
		/// Gets a value indicating whether alias value was changed.
		/// </summary>
		[Public]
		[ThrowsNothing]
		public bool ValueChanged { get; }
	}
}
