/*
 * LicenseProvider subclass that also implements IDisposable through the usual pattern. Public
 * Dispose calls Dispose(true) and then suppresses finalization, while the finalizer calls
 * Dispose(false). The GetLicense override checks context and type, then forwards to the private
 * parameterless GetLicense, which promises a non-null LicensingLicense. The remaining parameters,
 * instance and allowExceptions, are not used. Fields exist for a CommonLicensing factory delegate,
 * a cached LicensingLicense, a Licensing object, a disposed flag and a lock-style object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class LicensingLicenseProvider : LicenseProvider, IDisposable
	{
		#region Construction

		/// <exclude/>
		public LicensingLicenseProvider([NotNull] Func<CommonLicensing> createLicensingFunc)
		{
			// The invariant requires _createLicensingFunc to be non-null, so the factory passed
			// here must not be null.
			ContractUtils.RequiresNotNull(createLicensingFunc, nameof(createLicensingFunc));
		}

		/// <exclude/>
		~LicensingLicenseProvider()
		{
			// Passing false tells Dispose(bool) it is called from the finalizer. At that point
			// other managed objects may already be finalized.
			Dispose(false);
		}

		#endregion

		#region Public interface

		#region Overrides

		/// <exclude/>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
		// ReSharper disable once FormalParameterTypeCanBeEnumerable.Global
		public override License GetLicense(
			[NotNull] LicenseContext context, Type type, [CanBeNull] object instance, bool allowExceptions)
		{
			// ReSharper disable once AssignNullToNotNullAttribute
			NoContract.RequiresNotNull(context, nameof(context));
			// ReSharper disable once AssignNullToNotNullAttribute
			NoContract.RequiresNotNull(type, nameof(type));

			// The result depends on none of the arguments: every call goes through the same
			// private GetLicense.
			return GetLicense();
		}

		#endregion

		#region IDisposable methods

		/// <exclude/>
		public void Dispose()
		{
			// Dispose(true) runs before SuppressFinalize, so if it throws, the finalizer is still
			// scheduled.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#endregion

		#region Private and internal functions

		/// <exclude/>
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed",
			MessageId = "_licensingLicense")]
		private void Dispose(bool disposing)
		{
			// Postcondition: after either the Dispose() path or the finalizer path, _disposed is
			// true.
			Contract.Ensures(_disposed);
		}

		/// <exclude/>
		[NotNull]
		private LicensingLicense GetLicense()
		{
			// A cached _licensingLicense may exist only while _licensing is also set. For example,
			// (_licensing set, _licensingLicense null) passes, while (_licensing null,
			// _licensingLicense set) fails.
			Contract.Requires((_licensing != null) || (_licensingLicense == null));
			ContractUtils.EnsuresNotNullResult<LicensingLicense>();

			return default(LicensingLicense);
		}

		#endregion

		#region Protocol support

		#region Fields

		/// <summary>
		/// Readonly, so it can only be assigned during construction; the invariant requires it to
		/// be non-null.
		/// </summary>
		[NotNull]
		private readonly Func<CommonLicensing> _createLicensingFunc;

		private bool _disposed;

		/// <summary>
		/// Nullable. The precondition on GetLicense allows it to be non-null only while _licensing
		/// is also non-null.
		/// </summary>
		[CanBeNull]
		private LicensingLicense _licensingLicense;

		[CanBeNull]
		private BriviNex.BaseLib.Licensing.Licensing _licensing;

		[NotNull]
		private readonly object _serialize = new object();

		#endregion

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// Only the two readonly fields appear here. _licensing and _licensingLicense may be
			// null, and their pairing is checked in GetLicense instead.
			Contract.Invariant(_createLicensingFunc != null);
			Contract.Invariant(_serialize != null);
		}

		#endregion

		#endregion
	}
}
