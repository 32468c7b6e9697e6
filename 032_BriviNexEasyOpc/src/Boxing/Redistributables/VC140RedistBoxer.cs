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
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]    // initialized in method called from constructor
	class VC140RedistBoxer : Boxer
	{
		/// <summary>
		/// Created eagerly with each instance; the invariant keeps it non-null.
		/// </summary>
		[NotNull]
		readonly Ucrt10RedistBoxer _ucrt10RedistBoxer = new Ucrt10RedistBoxer();

		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] AllFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				return new[]
				{
					"msvcp140.dll",
					"msvcp140_1.dll",
					"msvcp140_2.dll",
					"msvcp140_codecvt_ids.dll",
					"vcruntime140.dll",
					"vcruntime140_1.dll",
				};
			}
		}

		/// <summary>
		/// Gets an array containing all redist files needed by BriviNex .NET products.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] ClrProjectFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				return new[]
				{
					"msvcp140.dll",
					"msvcp140_1.dll",
					"msvcp140_2.dll",
					"msvcp140_codecvt_ids.dll",
					"vcruntime140.dll",
					"vcruntime140_1.dll",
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

				// Like AllFiles, vcruntime140_1.dll is included in the default set.
				return new[]
				{
					"msvcp140.dll",
					"msvcp140_1.dll",
					"msvcp140_2.dll",
					"msvcp140_codecvt_ids.dll",
					"vcruntime140.dll",
					"vcruntime140_1.dll",
				};
			}
		}

		/// <summary>
		/// List of file names and wildcard masks to be looked for.
		/// </summary>
		[NotNull]
		public StringCollection FileNames { get; private set; }

		private bool? _weakBoxing;
		/// <summary>
		/// If set to true, boxing of a file will be performed even if a redist file with version
		/// equal or higher is already present in some directory.
		/// </summary>
		public bool WeakBoxing
		{
			get
			{
				if (_weakBoxing == null)
					_weakBoxing = ConfigurationManagerUtilities.GetBooleanSetting(
						typeof(VC140RedistBoxer).FullName + ".WeakBoxing", true);
				return _weakBoxing.Value;
			}
			set { _weakBoxing = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VC140RedistBoxer"/> class.
		/// </summary>
		public VC140RedistBoxer()
		{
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
			return BoxRedistributable(fileName, WeakBoxing);
		}

		[CanBeNull]
		protected Exception BoxRedistributable([NotNull] string fileName, bool weakBoxing)
		{
			ContractUtils.RequiresNotNull(fileName, nameof(fileName));
			return BoxFile(fileName, weakBoxing);
		}

		[ContractInvariantMethod]
		[UsedImplicitlyAttribute]
		private void ObjectInvariant()
		{
			Contract.Invariant(_ucrt10RedistBoxer != null);
			Contract.Invariant(FileNames != null);
		}
	}
}
