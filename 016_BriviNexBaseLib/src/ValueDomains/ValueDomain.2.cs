using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ValueDomains
{
	/// <summary>
	/// Base class for strongly typed value domains.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public abstract class ValueDomain<TData> : ValueDomain
	{
		// Note: JB tool does not report the annotation inheritance correctly
		// (mostly not seeing ThrowsNothingAttribute and washing off this perspective for our code). Compensate.

		#region Constructors

		/// <summary>
		/// Constructor. Sets the type of the value; restricts the possibilities when creating instances of derived classes.
		/// </summary>
		[ThrowsNothing]
		protected ValueDomain()
			: base(typeof(TData))
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the value is permissible; overrides parent's function to provide much better performance.
		/// </summary>
		/// <param name="value">Value being checked. Cannot be <c>null</c>, it must also be of <see cref="ValueDomain.DataType"/> type.</param>
		/// <returns>True if permissible; false otherwise.</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is <c>null</c>.</exception>
		/// <exception cref="InvalidOperationException">Parameter value is not of <see cref="ValueDomain.DataType"/> type.</exception>
		/// <preconditions>
		/// <precondition><paramref name="value"/> must not be <c>null</c>.</precondition>
		/// <precondition>Type of <paramref name="value"/> must be compatible with the <see cref="ValueDomain.DataType"/> property value.</precondition>
		/// </preconditions>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		public sealed override bool IsPermissibleValue(object value)
		{
			// Preconditions
			Always.RequiresNotNull(value, nameof(value));
			// Order matters: the null check runs before the type check, and the type check runs
			// before the cast below. Without the type check, a mismatched value would fail at the
			// cast with InvalidCastException instead of the declared InvalidOperationException.
			// Because this override is sealed, every caller using object is routed to the typed
			// overload, so derived domains only override IsPermissibleValue(TData). The null check
			// in that overload runs a second time here, but this one is needed so a null value
			// boxed into TData never reaches the cast.
			Always.RequiresState(DataType.IsInstanceOfType(value));
			// End of Preconditions

			return IsPermissibleValue((TData)value);
		}

		/// <summary>
		/// Determines whether the value is permissible.
		/// </summary>
		/// <param name="value">Value being checked. Cannot be <c>null</c>.</param>
		/// <returns>True if permissible; false otherwise.</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="value"/> is <c>null</c>.</exception>
		/// <preconditions>
		/// <precondition><paramref name="value"/> must not be <c>null</c>.</precondition>
		/// </preconditions>
		[Throws(typeof(ArgumentNullException))]
		public virtual bool IsPermissibleValue([NotNull] TData value)
		{
			// Preconditions
			Always.RequiresNotNull(value, nameof(value));
			// End of Preconditions

			return true;
		}

		#endregion
	}
}
