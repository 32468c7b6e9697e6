/*
 * Boxer for a fixed set of runtime DLL names. AllFiles lists every file by name, and DefaultFiles
 * gives a shorter list that uses a wildcard mask. The constructor seeds FileNames from
 * DefaultFiles. WeakBoxing is read lazily from configuration under a key built from the type's
 * full name, defaults to true, and is cached in a nullable field that the setter can override.
 * Both BoxRedistributable overloads pass the file name and a flag to the inherited BoxFile. The
 * one-argument overload takes the flag from WeakBoxing.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using BriviNex.BaseLib.Boxing;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.Boxing.Redistributables
{
	/// <remarks/>
	[SecuritySafeCritical]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Redist")]
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ucrt")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]    // initialized in method called from constructor
	class Ucrt10RedistBoxer : Boxer
	{
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] AllFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				// A new array is built on each get, so a caller that changes the result does not
				// affect later calls.
				return new string[]
				{
					"ucrtbase.dll",
					"api-ms-win-core-console-l1-1-0.dll",
					"api-ms-win-core-datetime-l1-1-0.dll",
					"api-ms-win-core-debug-l1-1-0.dll",
					"api-ms-win-core-errorhandling-l1-1-0.dll",
					"api-ms-win-core-file-l1-1-0.dll",
					"api-ms-win-core-file-l1-2-0.dll",
					"api-ms-win-core-file-l2-1-0.dll",
					"api-ms-win-core-handle-l1-1-0.dll",
					"api-ms-win-core-heap-l1-1-0.dll",
					"api-ms-win-core-interlocked-l1-1-0.dll",
					"api-ms-win-core-libraryloader-l1-1-0.dll",
					"api-ms-win-core-localization-l1-2-0.dll",
					"api-ms-win-core-memory-l1-1-0.dll",
					"api-ms-win-core-namedpipe-l1-1-0.dll",
					"api-ms-win-core-processenvironment-l1-1-0.dll",
					"api-ms-win-core-processthreads-l1-1-0.dll",
					"api-ms-win-core-processthreads-l1-1-1.dll",
					"api-ms-win-core-profile-l1-1-0.dll",
					"api-ms-win-core-rtlsupport-l1-1-0.dll",
					"api-ms-win-core-string-l1-1-0.dll",
					"api-ms-win-core-synch-l1-1-0.dll",
					"api-ms-win-core-synch-l1-2-0.dll",
					"api-ms-win-core-sysinfo-l1-1-0.dll",
					"api-ms-win-core-timezone-l1-1-0.dll",
					"api-ms-win-core-util-l1-1-0.dll",
					"api-ms-win-crt-conio-l1-1-0.dll",
					"api-ms-win-crt-convert-l1-1-0.dll",
					"api-ms-win-crt-environment-l1-1-0.dll",
					"api-ms-win-crt-filesystem-l1-1-0.dll",
					"api-ms-win-crt-heap-l1-1-0.dll",
					"api-ms-win-crt-locale-l1-1-0.dll",
					"api-ms-win-crt-math-l1-1-0.dll",
					"api-ms-win-crt-multibyte-l1-1-0.dll",
					"api-ms-win-crt-private-l1-1-0.dll",
					"api-ms-win-crt-process-l1-1-0.dll",
					"api-ms-win-crt-runtime-l1-1-0.dll",
					"api-ms-win-crt-stdio-l1-1-0.dll",
					"api-ms-win-crt-string-l1-1-0.dll",
					"api-ms-win-crt-time-l1-1-0.dll",
					"api-ms-win-crt-utility-l1-1-0.dll",
				};
			}
		}

		/// <summary>
		/// Gets an array containing all redist files needed by BriviNex .NET products.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] DefaultFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				// The second entry is a wildcard mask that covers the api-ms-win-crt names listed
				// in AllFiles but not the api-ms-win-core ones.
				return new string[]
				{
					"ucrtbase.dll",
					"api-ms-win-crt-*.dll",
				};
			}
		}

		/// <summary>
		/// List of file names and wildcard masks to be looked for.
		/// </summary>
		[NotNull]
		public StringCollection FileNames { get; private set; }

		/// <summary>
		/// Null means the setting has not been read or assigned yet; after that it holds the value
		/// in use.
		/// </summary>
		private bool? _weakBoxing;
		/// <summary>
		/// If set to true, boxing of a file will be performed even if a redist file with version
		/// equal or higher is already present in some directory.
		/// </summary>
		public bool WeakBoxing
		{
			get
			{
				// Configuration is read at most once per instance. For example, the key is
				// "BriviNex.EasyOpc.Boxing.Redistributables.Ucrt10RedistBoxer.WeakBoxing", and
				// true is used when that setting is absent.
				if (_weakBoxing == null)
					_weakBoxing = ConfigurationManagerUtilities.GetBooleanSetting(
						typeof(Ucrt10RedistBoxer).FullName + ".WeakBoxing", true);
				return _weakBoxing.Value;
			}
			// Assigning before the first get means configuration is never consulted.
			set { _weakBoxing = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Ucrt10RedistBoxer"/> class.
		/// </summary>
		public Ucrt10RedistBoxer()
		{
			// FileNames is a separate collection filled from a fresh DefaultFiles array, so
			// editing it leaves the static lists unchanged.
			FileNames = new StringCollection();
			FileNames.AddRange(DefaultFiles);
		}

		/// <summary>
		/// Does the boxing of the given file.
		/// </summary>
		[CanBeNull]
		protected Exception BoxRedistributable([NotNull] string fileName)
		{
			ContractUtils.RequiresNotNull(fileName, nameof(fileName));
			// Reading WeakBoxing here can trigger the one-time configuration lookup.
			return BoxRedistributable(fileName, WeakBoxing);
		}

		[CanBeNull]
		protected Exception BoxRedistributable([NotNull] string fileName, bool weakBoxing)
		{
			ContractUtils.RequiresNotNull(fileName, nameof(fileName));
			// The explicit flag is passed straight through, so the WeakBoxing property has no
			// effect on this overload.
			return BoxFile(fileName, weakBoxing);
		}

		[ContractInvariantMethod]
		[UsedImplicitlyAttribute]
		private void ObjectInvariant()
		{
			// The constructor assigns FileNames and its setter is private, so it stays non-null.
			Contract.Invariant(FileNames != null);
		}
	}
}
