using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using Microsoft.Win32;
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
	class OpcCorePSBoxer : Boxer
	{
		/// <summary>
		/// Each proxy/stub file maps to the interface IDs it serves; only these keys are accepted
		/// by BoxProxyStub.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, IEnumerable<Guid>> PSFileInterfaces =
			new Dictionary<string, IEnumerable<Guid>>
			{
				{"opc_aeps.dll", OpcAEInterfaces},
				{"opccomn_ps.dll", OpcCommonInterfaces},
				{"opcproxy.dll", OpcDAInterfaces},
			};

		[NotNull]
		private static IEnumerable<Guid> OpcAEInterfaces
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
				return BriviNex.EasyOpc.EasyOpcTypeUtilities.GetOpcAeInteropInterfaceTypes();
			}
		}

		[NotNull]
		private static IEnumerable<Guid> OpcCommonInterfaces
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
				return new[] {new Guid("f31dfde2-07b6-11d2-b2d8-0060083ba1fb")};
			}
		}

		[NotNull]
		private static IEnumerable<Guid> OpcDAInterfaces
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
				return BriviNex.EasyOpc.EasyOpcTypeUtilities.GetOpcDaInteropInterfaceTypes();
			}
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(PSFileInterfaces != null);
		}

		[NotNull]
		private static IEnumerable<string> GetDirectories()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

			string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
			string commonProgramFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
			return GetDirectories(systemFolder, commonProgramFilesFolder);
		}

	    [NotNull]
		private static IEnumerable<string> GetDirectories([NotNull] string systemFolder,
			[NotNull] string commonProgramFilesFolder)
		{
			ContractUtils.RequiresNotNull(systemFolder, nameof(systemFolder));
			ContractUtils.RequiresNotNull(commonProgramFilesFolder, nameof(commonProgramFilesFolder));
			ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

			yield return systemFolder;
			// The second search location is a fixed subfolder under Common Program Files.
			yield return Path.Combine(commonProgramFilesFolder, "OPC Foundation\\Bin");
		}

		[System.Diagnostics.Contracts.ContractVerification(false)]
		private static bool IsInterfaceRegistered(Guid iid)
		{
			// The format specifier B yields a braced GUID, matching the key names under Interface.
			string subKeyName =
				string.Format(CultureInfo.InvariantCulture, @"Interface\{0:B}", iid);

			var classesRootKey = Registry.ClassesRoot;
			if (classesRootKey == null)
				return false;
			// Only the key's existence matters; the opened key is not read further.
			RegistryKey key = classesRootKey.OpenSubKey(subKeyName);
			return (key != null);
		}

		/// <summary>
		/// Gets an array containing all redist files needed by BriviNex .NET products.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] AllFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				return new []
				{
					"opc_aeps.dll",
					"opccomn_ps.dll",
					"opcproxy.dll",
				};
			}
		}

		/// <summary>
		/// Gets an array containing all redist files needed by BriviNex .NET products.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public static string[] BasicFiles
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string[]>();

				return new[]
				{
					"opccomn_ps.dll",
					"opcproxy.dll",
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

				return new []
				{
					"opccomn_ps.dll",
					"opcproxy.dll",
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
						typeof(OpcCorePSBoxer).FullName + ".WeakBoxing", true);
				return _weakBoxing.Value;
			}
			set { _weakBoxing = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OpcCorePSBoxer"/> class.
		/// </summary>
		public OpcCorePSBoxer()
		{
			FileNames = new StringCollection();
			FileNames.AddRange(DefaultFiles);
		}

		/// <summary>
		/// Does the boxing of the given file.
		/// </summary>
		[CanBeNull]
		protected Exception BoxProxyStub([NotNull] string fileName)
		{
			ContractUtils.RequiresNotNull(fileName, nameof(fileName));
			return BoxProxyStub(fileName, WeakBoxing);
		}

		[CanBeNull]
		protected Exception BoxProxyStub([NotNull] string fileName, bool weakBoxing)
		{
			ContractUtils.RequiresNotNull(fileName, nameof(fileName));

			IEnumerable<Guid> fileIids;
			// Any name outside the dictionary throws instead of returning an error.
			if (!PSFileInterfaces.TryGetValue(fileName, out fileIids))
				throw new NotSupportedException(string.Format("Unsupported proxy stub file '{0}'.", fileName));

            IEnumerable<string> directories = GetDirectories();

	        // Built only in weak mode, because only that branch calls it.
	        Func<string, string> preExistingDirectoryFiles = null;
	        if (weakBoxing)
	            preExistingDirectoryFiles = directory => Path.Combine(directory, fileName);

            // Some IIDs of the interfaces are not registered - register needed proxy files.
            Exception boxingError = null;
            // Lazy: the registry is queried while the loop iterates, not here.
            IEnumerable<Guid> unregisteredInterfaces = Enumerable.Where(fileIids, iid => !IsInterfaceRegistered(iid));

            // If every interface is already registered, the loop body never runs and null is
            // returned.
            foreach (Guid iid in unregisteredInterfaces)
            {
                // If the interface is not registered, see whether we have some file that matches it.
                var fileRevisionsAndNames = fileName + "_" + iid.ToString("D").ToUpperInvariant() + ".dll";

                // Look for the right file in all directories.
                foreach (string directory in directories)
                {
                    // Each candidate is tried in the system folder first, then the OPC Foundation
                    // folder.
                    string filePath = Path.Combine(directory, fileRevisionsAndNames);
                    boxingError = BoxFileIfNotExists(filePath);
                    if (boxingError != null)
                        break;

                    if (weakBoxing)
                    {
                        // In weak mode the plain file name is also placed in each directory.
                        boxingError = BoxFileIfNotExists(preExistingDirectoryFiles(directory));
                        if (boxingError != null)
                            break;
                    }
                }
                // The first error stops all further interfaces; later ones are left unprocessed.
                if (boxingError != null)
                    break;
            }

            return boxingError;
	    }

		[ContractInvariantMethod]
		[UsedImplicitlyAttribute]
		private void ObjectInvariant()
		{
			Contract.Invariant(FileNames != null);
		}
	}
}
