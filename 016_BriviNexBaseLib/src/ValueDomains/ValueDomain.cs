using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ValueDomains
{
	/// <summary>
	/// Base class for non-generic value domains.
	/// </summary>
	/// <remarks>
	/// It is intentional to have separate <see cref="ValueDomain"/> and <see cref="ValueDomain{TData}"/> classes to allow a given class support more value domains.
	/// For example, if the class has a IsPermissibleValue(string value) method and a IsPermissibleValue(UInt32 value) method,
	/// it can be used as a value domain for string and UInt32 at the same time.
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	[ExceptionContractVerification(true)]
	public class ValueDomain
	{
		// Note: JB tool does not report the annotation inheritance correctly
		// (mostly not seeing ThrowsNothingAttribute and washing off this perspective for our code). Compensate.

		#region Constructors

		/// <summary>
		/// Protected constructor. Sets the type of the value; restricts the possibilities when creating instances of derived classes.)
		/// </summary>
		/// <param name="dataType">The .NET data type that this value domain is associated with.</param>
		[Throws(typeof(ArgumentNullException))]
		protected ValueDomain([NotNull] Type dataType)
		{
			// Preconditions
			Always.RequiresNotNull(dataType, nameof(dataType));
			// End of Preconditions

			DataType = dataType;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The .NET data type that this value domain is associated with.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		public Type DataType { get; }

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the value is permissible.
		/// </summary>
		/// <param name="value">Value being checked. It is assumed that the value is not <c>null</c>.</param>
		/// <returns>True if permissible; false otherwise.</returns>
		/// <remarks>This version is vulnerable to performance issues resulting from boxing; it is preferable
		/// to use the version that allows to specify generic type argument so the parameter is strongly typed.</remarks>
		/// <preconditions>
		/// <precondition><paramref name="value"/> must not be <c>null</c>.</precondition>
		/// <precondition>Type of <paramref name="value"/> must be compatible with the <see cref="DataType"/> property value.</precondition>
		/// </preconditions>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		public virtual bool IsPermissibleValue([NotNull] object value)
		{
			// Preconditions
			Always.RequiresNotNull(value, nameof(value));
			// IsInstanceOfType also accepts subclasses and interface implementations of DataType,
			// so a value domain for a base type admits derived values. A value of the wrong type
			// is a caller error and fails through RequiresState, declared as
			// InvalidOperationException, rather than answering false. The null check must run
			// first because this call needs a value. Once both checks pass, every value is
			// permissible in this base class.
			Always.RequiresState(DataType.IsInstanceOfType(value));
			// End of Preconditions

			return true;
		}

		#endregion
	}
}
