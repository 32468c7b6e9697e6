/*
 * Pairs an SDK toolkit session with a function that produces the SDK user identity for it. Both
 * are required non-null at construction and by the contract invariant. The session is exposed
 * read-only, and the function is visible only to derived types. Both MakeSdkUserIdentity methods
 * return an Exception that may be null and hand back an identity, which may also be null, through
 * an out parameter. The static form takes the identity function as an explicit argument instead of
 * reading it from a record.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Security;
	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Diagnostics.Contracts;

	[SecuritySafeCritical]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	internal class UASessionRecord
	{
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		// ReSharper disable once InconsistentNaming
		public UASessionRecord([NotNull] ToolkitSession sdkSession, [NotNull] Func<IUserIdentity> sdkUserIdentityFunction)
		{
			ContractUtils.RequiresNotNull(sdkSession, "sdkSession");
			ContractUtils.RequiresNotNull(sdkUserIdentityFunction, "sdkUserIdentityFunction");
			SdkSession = sdkSession;
			// Stores the function itself rather than calling it here, so no identity is built
			// while the record is constructed.
			SdkUserIdentityFunction = sdkUserIdentityFunction;
		}

		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
		public static Exception MakeSdkUserIdentity([NotNull] UAClientSessionBase clientSession, [NotNull] Func<IUserIdentity> sdkUserIdentityFunction, [CanBeNull] out IUserIdentity sdkUserIdentity)
		{
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
			ContractUtils.RequiresNotNull(sdkUserIdentityFunction, "sdkUserIdentityFunction");
			// C# requires the out parameter to be assigned on every path before returning, so
			// callers always receive a defined value, possibly null, to check alongside the
			// returned exception.
			sdkUserIdentity = null;
			return null;
		}

		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		// ReSharper disable once InconsistentNaming
		public ToolkitSession SdkSession
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _sdkSessionValue; }
			// The private setter is used only by the constructor, so the session stays the one
			// that was null-checked there, as the invariant requires.
			private set { _sdkSessionValue = value; }
		}

		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
		public Exception MakeSdkUserIdentity([NotNull] UAClientSessionBase clientSession, [CanBeNull] out IUserIdentity sdkUserIdentity)
		{
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
			sdkUserIdentity = null;
			return null;
		}

		/// <summary>
		/// Set once in the constructor from the argument checked there, and its private setter
		/// keeps it from being replaced afterwards.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		// ReSharper disable once InconsistentNaming
		protected Func<IUserIdentity> SdkUserIdentityFunction { get; private set; }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.SdkSession != null);
			Contract.Invariant(this.SdkUserIdentityFunction != null);
		}

		// ReSharper disable once InconsistentNaming
		private ToolkitSession _sdkSessionValue;
	}
}
