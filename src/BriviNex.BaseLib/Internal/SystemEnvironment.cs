using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides implementation of <see cref="IEnvironment"/> that connects to the runtime environment.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SystemEnvironment : IEnvironment
{
	/// <summary>
	/// Singleton instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly SystemEnvironment Instance = new();

	#region Implementation of IEnvironment

	/// <summary>
	/// Gets the command line for this process.
	/// </summary>
	public string CommandLine
	{
		// The full command line as one string, including the program name; GetCommandLineArgs
		// gives the split form.
		get { return Environment.CommandLine; }
	}

	/// <summary>
	/// Gets or sets the fully qualified path of the current working directory.
	/// </summary>
	[InvalidValue(null, typeof(ArgumentNullException))]
	public string CurrentDirectory
	{
		get { return Environment.CurrentDirectory; }
		// Null is rejected here with ArgumentNullException, as the InvalidValue attribute
		// declares, before the process directory is touched.
		set { Environment.CurrentDirectory = Always.PassThroughNonNull(value, nameof(value)); }
	}

	/// <summary>
	/// Gets a unique identifier for the current managed thread.
	/// </summary>
	public int CurrentManagedThreadId
	{
		// This is the managed thread id, not the operating system thread id.
		get { return Environment.CurrentManagedThreadId; }
	}

	/// <summary>
	/// Gets or sets the exit code of the process.
	/// </summary>
	public int ExitCode
	{
		get { return Environment.ExitCode; }
		// The stored code is used when the process ends without an explicit code, for example when
		// Main returns void.
		set { Environment.ExitCode = value; }
	}

	/// <summary>
	/// Gets a value indicating whether the current application domain has started to exit.
	/// </summary>
	public bool HasShutdownStarted
	{
		get { return Environment.HasShutdownStarted; }
	}

	/// <summary>
	/// Gets a value indicating whether the current operating system is a 64-bit operating system.
	/// </summary>
	public bool Is64BitOperatingSystem
	{
		get { return Environment.Is64BitOperatingSystem; }
	}

	/// <summary>
	/// Gets a value indicating whether the current process is a 64-bit process.
	/// </summary>
	public bool Is64BitProcess
	{
		// A 32-bit process on a 64-bit system gives true for Is64BitOperatingSystem but false
		// here.
		get { return Environment.Is64BitProcess; }
	}

	/// <summary>
	/// Gets the NetBIOS name of this local computer.
	/// </summary>
	[ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
	public string MachineName
	{
		// On Windows the NetBIOS name is at most 15 characters.
		get { return Environment.MachineName; }
	}

	/// <summary>
	/// Gets the newline string defined for this environment.
	/// </summary>
	public string NewLine
	{
		get { return Environment.NewLine; }
	}

	/// <summary>
	/// Gets an <see cref="OperatingSystem"/> object that describes the current operating system.
	/// </summary>
	public OperatingSystem OSVersion
	{
		get { return Environment.OSVersion; }
	}

	/// <summary>
	/// Gets the number of processors on the current machine.
	/// </summary>
	public int ProcessorCount
	{
		get { return Environment.ProcessorCount; }
	}

	/// <summary>
	/// Gets current stack trace information.
	/// </summary>
	public string StackTrace
	{
		// Captured inside this getter, so the trace includes this property's own frame above the
		// caller's.
		get { return Environment.StackTrace; }
	}

	/// <summary>
	/// Gets the fully qualified path of the system directory.
	/// </summary>
	public string SystemDirectory
	{
		get { return Environment.SystemDirectory; }
	}

	/// <summary>
	/// Gets the number of bytes in the operating system's memory page.
	/// </summary>
	public int SystemPageSize
	{
		get { return Environment.SystemPageSize; }
	}

	/// <summary>
	/// Gets the number of milliseconds elapsed since the system started.
	/// </summary>
	public int TickCount
	{
		// Int32 milliseconds wrap after 2,147,483,647 ms, about 24.9 days of uptime, and turn
		// negative. Compare intervals by subtraction, not by ordering.
		get { return Environment.TickCount; }
	}

	/// <summary>
	/// Gets the network domain name associated with the current user.
	/// </summary>
	public string UserDomainName
	{
		get { return Environment.UserDomainName; }
	}

	/// <summary>
	/// Gets a value indicating whether the current process is running in user interactive mode.
	/// </summary>
	public bool UserInteractive
	{
		get { return Environment.UserInteractive; }
	}

	/// <summary>
	/// Gets the user name of the person who is currently logged on to the operating system.
	/// </summary>
	public string UserName
	{
		get { return Environment.UserName; }
	}

	/// <summary>
	/// Gets the major, minor, build, and revision numbers of the common language runtime.
	/// </summary>
	public Version Version
	{
		get { return Environment.Version; }
	}

	/// <summary>
	/// Gets the amount of physical memory mapped to the process context.
	/// </summary>
	public long WorkingSet
	{
		// Reported in bytes as a long, so values above 2 GB fit.
		get { return Environment.WorkingSet; }
	}

	/// <summary>
	/// Terminates this process and gives the underlying operating system the specified exit code.
	/// </summary>
	/// <param name="exitCode">
	/// Exit code to give to operating system.
	/// </param>
	public void Exit(int exitCode)
	{
		// Does not return: the process ends with this code.
		Environment.Exit(exitCode);
	}

	/// <summary>
	/// Replaces the name of each environment variable embedded in the specified string with the string equivalent of the
	/// value of the variable, then returns the resulting string.
	/// </summary>
	/// <param name="name">
	/// A string containing the names of zero or more environment variables.
	/// Each environment variable is quoted with the percent sign character (%).
	/// </param>
	/// <returns>
	/// A string with each environment variable replaced by its value.
	/// </returns>
	public string ExpandEnvironmentVariables(string name)
	{
		// Names between percent signs that are not defined are left as written. A null string is
		// rejected before the call.
		return Environment.ExpandEnvironmentVariables(Always.PassThroughNonNull(name, nameof(name)));
	}

	/// <summary>
	/// Immediately terminates a process after writing a message to the Windows Application event log,
	/// and then includes the message in error reporting to Microsoft.
	/// </summary>
	/// <param name="message">
	/// A message that explains why the process was terminated, or null if no explanation is provided.
	/// </param>
	public void FailFast(string message)
	{
		// Ends the process at once; finally blocks and pending finalizers do not run.
		Environment.FailFast(message);
	}

	/// <summary>
	/// Immediately terminates a process after writing a message to the Windows Application event log, and then
	/// includes the message and exception information in error reporting to Microsoft.
	/// </summary>
	/// <param name="message">
	/// A message that explains why the process was terminated, or null if no explanation is provided.
	/// </param>
	/// <param name="exception">
	/// An exception that represents the error that caused the termination. This is typically the exception in a catch block.
	/// </param>
	public void FailFast(string message, Exception exception)
	{
		Environment.FailFast(message, exception);
	}

	/// <summary>
	/// Returns an array of string containing the command-line arguments for the current process.
	/// </summary>
	public string[] GetCommandLineArgs()
	{
		// Element 0 is the program name, so the arguments proper start at index 1.
		return Environment.GetCommandLineArgs();
	}

	/// <summary>
	/// Retrieves the value of an environment variable from the current process.
	/// </summary>
	/// <param name="variable">
	/// The name of the environment variable.
	/// </param>
	/// <returns>
	/// The value of the environment variable <paramref name="variable"/>, or null if the environment variable is not found.
	/// </returns>
	public string GetEnvironmentVariable(string variable)
	{
		// A null name is rejected. An unknown variable returns null, not an empty string.
		return Environment.GetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)));
	}

	/// <summary>
	/// Retrieves the value of an environment variable from the current process or from the Windows operating system registry key
	/// for the current user or local machine.
	/// </summary>
	/// <param name="variable">
	/// The name of the environment variable.
	/// </param>
	/// <param name="target">
	/// One of the <see cref="EnvironmentVariableTarget"/> values.
	/// </param>
	/// <returns>
	/// The value of the environment variable <paramref name="variable"/>, or null if the environment variable is not found.
	/// </returns>
	public string GetEnvironmentVariable(string variable, EnvironmentVariableTarget target)
	{
		// User and Machine targets are read from the registry on Windows; on other platforms they
		// return null.
		return Environment.GetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), target);
	}

	/// <summary>
	/// Retrieves all environment variable names and their values from the current process.
	/// </summary>
	/// <returns>
	/// A dictionary that contains all environment variable names and their values; otherwise, an empty dictionary
	/// if no environment variables are found.
	/// </returns>
	public IDictionary GetEnvironmentVariables()
	{
		// The returned dictionary is a snapshot; changing it does not change the process
		// environment.
		return Environment.GetEnvironmentVariables();
	}

	/// <summary>
	/// Retrieves all environment variable names and their values from the current process, or from the Windows operating
	/// system registry key for the current user or local machine.
	/// </summary>
	/// <param name="target">
	/// One of the <see cref="EnvironmentVariableTarget"/> values.
	/// </param>
	/// <returns>
	/// A dictionary that contains all environment variable names and their values from the source specified by the
	/// <paramref name="target"/> parameter; otherwise, an empty dictionary if no environment variables are found.
	/// </returns>
	public IDictionary GetEnvironmentVariables(EnvironmentVariableTarget target)
	{
		return Environment.GetEnvironmentVariables(target);
	}

	/// <summary>
	/// Gets the path to the specified system special folder.
	/// </summary>
	/// <param name="folder">
	/// An enumerated constant that identifies a system special folder.
	/// </param>
	/// <returns>
	/// The fully qualified path of that special folder, or an empty string if the folder does not exist.
	/// </returns>
	public string GetFolderPath(Environment.SpecialFolder folder)
	{
		return Environment.GetFolderPath(folder);
	}

	/// <summary>
	/// Gets the path to the specified system special folder.
	/// </summary>
	/// <param name="folder">
	/// An enumerated constant that identifies a system special folder.
	/// </param>
	/// <param name="option">
	/// Specifies folder options, such as whether to verify the existence of the folder.
	/// </param>
	/// <returns>
	/// The fully qualified path of that special folder, or an empty string if the folder does not exist.
	/// </returns>
	public string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option)
	{
		// With DoNotVerify the path is returned without checking that the folder exists.
		return Environment.GetFolderPath(folder, option);
	}

	/// <summary>
	/// Returns an array of string containing the names of the logical drives on the current computer.
	/// </summary>
	public string[] GetLogicalDrives()
	{
		return Environment.GetLogicalDrives();
	}

	/// <summary>
	/// Creates, modifies, or deletes an environment variable stored in the current process.
	/// </summary>
	/// <param name="variable">
	/// Name of the environment variable.
	/// </param>
	/// <param name="value">
	/// Value to assign to name .
	/// </param>
	/// <remarks>
	/// Environment variables that are set in the current process by calling this method are not passed to a child process when the
	/// <see cref="System.Diagnostics.ProcessStartInfo.UseShellExecute"/> property of a <see cref="System.Diagnostics.ProcessStartInfo"/>
	/// object is set to <see langword="false" />.
	/// To modify the value of the environment variable for child processes, use the <see cref="System.Diagnostics.ProcessStartInfo.Environment"/>
	/// property before starting the process.
	/// </remarks>
	public void SetEnvironmentVariable(string variable, string value)
	{
		// A null or empty value deletes the variable instead of setting it to empty. A null name
		// is rejected.
		Environment.SetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), value);
	}

	/// <summary>
	/// Creates, modifies, or deletes an environment variable stored in the current process or in the Windows operating system
	/// registry key reserved for the current user or local machine.
	/// </summary>
	/// <param name="variable">
	/// Name of the environment variable.
	/// </param>
	/// <param name="value">
	/// Value to assign to name .
	/// </param>
	/// <param name="target">
	/// One of the <see cref="EnvironmentVariableTarget"/> values.
	/// </param>
	/// <exception cref="Exception">
	/// Thrown if the user or the current process does not have permissions to set an environment variable for the target,
	/// or if an error occurs in the operating system.
	/// </exception>
	/// <remarks>
	/// Environment variables that are set in the current process by calling this method are not passed to a child process when the
	/// <see cref="System.Diagnostics.ProcessStartInfo.UseShellExecute"/> property of a <see cref="System.Diagnostics.ProcessStartInfo"/>
	/// object is set to <see langword="false" />.  To modify the value of the environment variable for child processes, use the
	/// <see cref="System.Diagnostics.ProcessStartInfo.Environment"/> property before starting the process.
	/// If the target parameter is <see cref="EnvironmentVariableTarget.User"/>
	/// or <see cref="EnvironmentVariableTarget.Machine"/>, this method will also broadcast a
	/// <b>WM_SETTINGCHANGE</b> message to all top level windows, notifying them that the Environment
	/// block has been updated.
	/// </remarks>
	public void SetEnvironmentVariable(string variable, string value, EnvironmentVariableTarget target)
	{
		// The same deletion rule applies to a null or empty value. On platforms other than
		// Windows, User and Machine targets are ignored.
		Environment.SetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), value, target);
	}

	#endregion
}
