/*
 * ParameterizedLicense subclass constructed from a StringObjectDictionary and a sequence of
 * license ids. LicenseKey returns the same constant string for every instance, and Dispose only
 * suppresses finalization. It holds a string-to-bool dictionary and a lock-style object alongside
 * the private LicenseIds and LicenseInfo properties. The invariant requires all four to be
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[ComVisible(false)]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class LicensingLicense : ParameterizedLicense
	{
		#region Construction

		/// <exclude/>
		public LicensingLicense([NotNull] StringObjectDictionary licenseInfo,
			[NotNull] IEnumerable<string> licenseIds)
		{
			// The invariant requires LicenseInfo and LicenseIds to be non-null, which matches
			// these two checks.
			ContractUtils.RequiresNotNull(licenseInfo, nameof(licenseInfo));
			ContractUtils.RequiresNotNull(licenseIds, nameof(licenseIds));
		}

		#endregion

		#region Public interface

		#region Overrides

		/// <exclude/>
		[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
		public override void Dispose()
		{
			// This tells the runtime not to run a finalizer for this instance; this class declares
			// none of its own.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Properties

		/// <exclude/>
		[NotNull]
		private IEnumerable<string> LicenseIds { get; set; }

		/// <exclude/>
		[CanBeNull]
		public override string LicenseKey
		{
			// The key is a fixed constant, so it cannot tell two LicensingLicense instances apart.
			get { return "DynamicLicense"; }
		}

		/// <exclude/>
		[NotNull]
		// ReSharper disable once UnusedAutoPropertyAccessor.Local
		private StringObjectDictionary LicenseInfo { get; set; }

		#endregion

		#endregion

		#region Private and internal functions

		/// <exclude/>
		private bool InternalIsTokenAllowed([NotNull] string optionName)
		{
			// The option name is required non-null, like the optionName argument of the base
			// IsOptionAllowed contract.
			ContractUtils.RequiresNotNull(optionName, nameof(optionName));

			return default(bool);
		}

		#endregion

		#region Protocol support

		#region Fields

		/// <summary>
		/// The field is readonly and initialized inline, so it is non-null from construction
		/// onward, as the invariant below demands.
		/// </summary>
		[NotNull]
		private readonly Dictionary<string, bool> _optionAllowedDictionary = new Dictionary<string, bool>();

		[NotNull]
		private readonly object _serialize = new object();

		#endregion

		#region ObjectInvariant

		/// <exclude/>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// The two fields hold by their readonly inline initializers. The two properties have
			// private setters, so only code in this class can change them.
			Contract.Invariant(_optionAllowedDictionary != null);
			Contract.Invariant(_serialize != null);
			Contract.Invariant(LicenseIds != null);
			Contract.Invariant(LicenseInfo != null);
		}

		#endregion

		#endregion
	}
}
