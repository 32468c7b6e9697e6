using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.FileProviders;
using PhysicalWritableFileProvider = BriviNex.BaseLib.Extensions.FileProviders.Internal.PhysicalWritableFileProvider;

namespace BriviNex.BaseLib.Extensions.Hosting;

/// <summary>
/// Describes the running application: its name and version, and the file providers of the places where it keeps its
/// data (the executable store, and the user, roaming user and common stores).
/// </summary>
/// <remarks>
/// The user, roaming user and common stores are the subdirectories for the application in the local application data,
/// application data and common application data folders. A store whose directory cannot be created or reached gives
/// <c>null</c> providers.
/// </remarks>
[ComVisible(false)]
public class ApplicationInstance
{
	#region Construction

	/// <summary>
	/// Initializes a new instance describing the application of the specified assembly.
	/// </summary>
	/// <param name="applicationAssembly">The assembly of the application.</param>
	public ApplicationInstance([NotNull] Assembly applicationAssembly)
	{
		if (applicationAssembly is null) throw new ArgumentNullException(nameof(applicationAssembly));

		AssemblyName assemblyName = applicationAssembly.GetName();
		AppName = assemblyName.Name ?? "";
		AppVersion = applicationAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
			?? assemblyName.Version?.ToString() ?? "";
		_companyName = applicationAssembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "";

		_executableStore = new Lazy<PhysicalWritableFileProvider>(() => CreateProvider(AppDomain.CurrentDomain.BaseDirectory, false));
		_userStore = new Lazy<PhysicalWritableFileProvider>(() => CreateStoreProvider(Environment.SpecialFolder.LocalApplicationData));
		_roamingUserStore = new Lazy<PhysicalWritableFileProvider>(() => CreateStoreProvider(Environment.SpecialFolder.ApplicationData));
		_commonStore = new Lazy<PhysicalWritableFileProvider>(() => CreateStoreProvider(Environment.SpecialFolder.CommonApplicationData));
	}

	#endregion

	#region Static properties

	/// <summary>
	/// The instance describing the application running in this process (given by its entry assembly).
	/// </summary>
	[NotNull]
	public static ApplicationInstance Running => LazyRunning.Value;

	#endregion

	#region Properties

	/// <summary>
	/// The name of the application.
	/// </summary>
	[NotNull]
	public string AppName { get; }

	/// <summary>
	/// The version of the application.
	/// </summary>
	[NotNull]
	public string AppVersion { get; }

	/// <summary>
	/// The path of the application configuration file, relative to the roaming user store.
	/// </summary>
	[NotNull]
	public string AppConfigurationPath => "appsettings.json";

	/// <summary>
	/// The file provider of the directory the application runs from, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IFileProvider2 ExecutableStoreFileProvider => _executableStore.Value;

	/// <summary>
	/// The file provider of the user data of the application, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IFileProvider2 UserStoreFileProvider => _userStore.Value;

	/// <summary>
	/// The writable file provider of the user data of the application, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IWritableFileProvider UserStoreWritableFileProvider => _userStore.Value;

	/// <summary>
	/// The file provider of the roaming user data of the application, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IFileProvider2 RoamingUserStoreFileProvider => _roamingUserStore.Value;

	/// <summary>
	/// The writable file provider of the roaming user data of the application, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IWritableFileProvider RoamingUserStoreWritableFileProvider => _roamingUserStore.Value;

	/// <summary>
	/// The file provider of the data of the application common to all users, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IFileProvider2 CommonStoreFileProvider => _commonStore.Value;

	/// <summary>
	/// The writable file provider of the data of the application common to all users, or <c>null</c> if not available.
	/// </summary>
	[CanBeNull]
	public IWritableFileProvider CommonStoreWritableFileProvider => _commonStore.Value;

	#endregion

	#region Private methods

	[CanBeNull]
	private PhysicalWritableFileProvider CreateStoreProvider(Environment.SpecialFolder specialFolder)
	{
		string folderPath = Environment.GetFolderPath(specialFolder);
		if (string.IsNullOrEmpty(folderPath) || AppName.Length == 0) return null;

		string storePath = (_companyName.Length == 0)
			? Path.Combine(folderPath, AppName)
			: Path.Combine(folderPath, _companyName, AppName);
		return CreateProvider(storePath, true);
	}

	[CanBeNull]
	private static PhysicalWritableFileProvider CreateProvider([NotNull] string directoryPath, bool create)
	{
		try
		{
			if (create) Directory.CreateDirectory(directoryPath);
			return Directory.Exists(directoryPath) ? new PhysicalWritableFileProvider(directoryPath) : null;
		}
		catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException ||
			exception is ArgumentException || exception is NotSupportedException || exception is SecurityException)
		{
			return null;
		}
	}

	#endregion

	#region Private fields

	[NotNull]
	private static readonly Lazy<ApplicationInstance> LazyRunning = new(() =>
		new ApplicationInstance(Assembly.GetEntryAssembly() ?? typeof(ApplicationInstance).Assembly));

	[NotNull]
	private readonly string _companyName;

	[NotNull]
	private readonly Lazy<PhysicalWritableFileProvider> _executableStore;

	[NotNull]
	private readonly Lazy<PhysicalWritableFileProvider> _userStore;

	[NotNull]
	private readonly Lazy<PhysicalWritableFileProvider> _roamingUserStore;

	[NotNull]
	private readonly Lazy<PhysicalWritableFileProvider> _commonStore;

	#endregion
}
