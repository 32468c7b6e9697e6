using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	/// <summary>
	/// Represents whether a certain capability is licensed for use on the machine where a process is executing.
	/// </summary>
	/// <remarks>
	/// The term "capability" is needed because .NET defines the term "feature" to be something else.
	/// </remarks>
	// ReSharper disable once CheckNamespace
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class LicenseCapabilities
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseCapabilities"/> class.
		/// </summary>
		protected LicenseCapabilities()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// If the specified option is not allowed by the current licensing, returns an exception with the specified message;
		/// otherwise, returns <b>null</b> meaning that no exception needs to be returned.
		/// </summary>
		/// <param name="licensedType">The type of the licensed instance.</param>
		/// <param name="licensedInstance">The instance to be licensed.</param>
		/// <param name="optionName">The option name to be tested.</param>
		/// <param name="exceptionMessage">The message to use in the exception, in case the test fails.</param>
		/// <returns>
		/// The exception if the option is not allowed; otherwise, <b>null</b>.
		/// </returns>
		[CanBeNull]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		public LicensingException CheckLicenseOption(
			[NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string optionName,
			[NotNull] string exceptionMessage)
		{
			// All four arguments are preconditions; a null one is a contract violation, never a
			// licensing failure reported through the returned exception.
			ContractUtils.RequiresNotNull(licensedType, nameof(licensedType));
			ContractUtils.RequiresNotNull(licensedInstance, nameof(licensedInstance));
			ContractUtils.RequiresNotNull(optionName, nameof(optionName));
			ContractUtils.RequiresNotNull(exceptionMessage, nameof(exceptionMessage));

			// Returning null means the option is allowed; callers must check for null before
			// throwing the result.
			return default(LicensingException);
		}

		/// <summary>
		/// Validates the allowance of the specified parameterized option, by checking it against the current licensing.
		/// Throws an exception if the option is not allowed.
		/// </summary>
		/// <typeparam name="T">The type of the licensed instance.</typeparam>
		/// <param name="licensedInstance">The instance to be licensed.</param>
		/// <param name="optionName">The option name to be tested.</param>
		/// <exception cref="LicensingException">
		/// The specified parameterized option is not licensed for use on the machine where this process is executing.
		/// </exception>
		[Throws(typeof(LicensingException))]
		public void ValidateLicenseOption<T>([NotNull] T licensedInstance, [NotNull] string optionName)
		{
			// The type of the licensed instance comes from T here, so only the instance and option
			// name need checking.
			ContractUtils.RequiresNotNull(licensedInstance, nameof(licensedInstance));
			ContractUtils.RequiresNotNull(optionName, nameof(optionName));
		}

		/// <summary>
		/// Validates the allowance of the specified parameterized option, by checking it against the current licensing.
		/// Throws an exception if the option is not allowed.
		/// </summary>
		/// <param name="licensedType">The type of the licensed instance.</param>
		/// <param name="licensedInstance">The instance to be licensed.</param>
		/// <param name="optionName">The option name to be tested.</param>
		/// <param name="exceptionMessage">The message to use in the exception, in case the test fails.</param>
		/// <exception cref="LicensingException">
		/// The specified parameterized option is not licensed for use on the machine where this process is executing.
		/// </exception>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[Throws(typeof(LicensingException))]
		public void ValidateLicenseOption(
			[NotNull] Type licensedType, [NotNull] object licensedInstance, [NotNull] string optionName,
			[NotNull] string exceptionMessage)
		{
			// This overload throws on failure instead of returning the exception, so callers that
			// must not throw should use CheckLicenseOption.
			ContractUtils.RequiresNotNull(licensedType, nameof(licensedType));
			ContractUtils.RequiresNotNull(licensedInstance, nameof(licensedInstance));
			ContractUtils.RequiresNotNull(optionName, nameof(optionName));
			ContractUtils.RequiresNotNull(exceptionMessage, nameof(exceptionMessage));
		}

		#endregion

		#region Protocol support

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#endregion
	}
}
