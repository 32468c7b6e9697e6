using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using JetBrains.Annotations;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// An interface abstracting APIs of the <see cref="System.Environment"/> static class.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IEnvironment
    {
        /// <summary>
        /// Gets the command line for this process.
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        string CommandLine { get; }

        /// <summary>
        /// Gets or sets the fully qualified path of the current working directory.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(DirectoryNotFoundException))]
        [Annotations.Throws(typeof(IOException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        string CurrentDirectory { get; set; }

        /// <summary>
        /// Gets a unique identifier for the current managed thread.
        /// </summary>
        [Annotations.ThrowsNothing]
        int CurrentManagedThreadId { get; }

        /// <summary>
        /// Gets or sets the exit code of the process.
        /// </summary>
        [Annotations.ThrowsNothing]
        int ExitCode { get; set; }

        /// <summary>
        /// Gets a value indicating whether the current application domain
        /// is being unloaded or the common language runtime (CLR) is shutting down.
        /// </summary>
        [Annotations.ThrowsNothing]
        bool HasShutdownStarted { get; }

        /// <summary>
        /// Determines whether the current operating system is a 64-bit operating system.
        /// </summary>
        [Annotations.ThrowsNothing]
        bool Is64BitOperatingSystem { get; }

        /// <summary>
        /// Determines whether the current process is a 64-bit process.
        /// </summary>
        [Annotations.ThrowsNothing]
        bool Is64BitProcess { get; }

        /// <summary>
        /// Gets the name of this local computer.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(InvalidOperationException))]
        [Annotations.ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string MachineName { get; }

        /// <summary>
        /// Gets the newline string defined for this environment.
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        string NewLine { get; }

        /// <summary>
        /// Gets an <see cref="OperatingSystem"/> object that contains the current platform identifier
        /// and version number.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(InvalidOperationException))]
        OperatingSystem OSVersion { get; }

        /// <summary>
        /// Gets the number of processors on the current machine.
        /// </summary>
        [Annotations.ThrowsNothing]
        int ProcessorCount { get; }

        /// <summary>
        /// Gets the stack trace information at the current point of execution.
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        string StackTrace { get; }

        /// <summary>
        /// Gets the fully qualified path of the system directory.
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        string SystemDirectory { get; }

        /// <summary>
        /// Gets the number of bytes in the operating system's memory page.
        /// </summary>
        [Annotations.ThrowsNothing]
        int SystemPageSize { get; }

        /// <summary>
        /// Gets the number of milliseconds elapsed since the system started.
        /// </summary>
        [Annotations.ThrowsNothing]
        int TickCount { get; }

        /// <summary>
        /// Gets the network domain name associated with the current user.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(PlatformNotSupportedException))]
        [Annotations.Throws(typeof(InvalidOperationException))]
        string UserDomainName { get; }

        /// <summary>
        /// Gets a value indicating whether the current process is running in user interactive mode.
        /// </summary>
        [Annotations.ThrowsNothing]
        bool UserInteractive { get; }

        /// <summary>
        /// Gets the user name of the person who started the current thread.
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        string UserName { get; }

        /// <summary>
        /// Gets the version of the common language runtime (CLR).
        /// </summary>
        [NotNull]
        [Annotations.ThrowsNothing]
        Version Version { get; }

        /// <summary>
        /// Gets the amount of physical memory mapped to the process context.
        /// </summary>
        [Annotations.ThrowsNothing]
        long WorkingSet { get; }

        /// <summary>
        /// Terminates this process and gives the underlying operating system the specified exit code.
        /// </summary>
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        void Exit(int exitCode);

        /// <summary>
        /// Returns a string containing the values of the environment variables in the specified environment string.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        string ExpandEnvironmentVariables([NotNull] string name);

        /// <summary>
        /// Terminates the process immediately, writing a message.
        /// </summary>
        [Annotations.ThrowsNothing]
        void FailFast([CanBeNull] string message);

        /// <summary>
        /// Terminates the process immediately with an explanation and the stack trace of where the failure occurred.
        /// </summary>
        [Annotations.ThrowsNothing]
        void FailFast([CanBeNull] string message, [CanBeNull] Exception exception);

        /// <summary>
        /// Returns a string array containing the command-line arguments for the current process.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Annotations.Throws(typeof(NotSupportedException))]
        string[] GetCommandLineArgs();

        /// <summary>
        /// Retrieves the value of an environment variable from the current process.
        /// </summary>
        [CanBeNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        string GetEnvironmentVariable([NotNull] string variable);

        /// <summary>
        /// Retrieves the value of an environment variable from the current process or from the Windows operating system
        /// registry key for the current user or local machine.
        /// </summary>
        [CanBeNull]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        string GetEnvironmentVariable([NotNull] string variable, EnvironmentVariableTarget target);

        /// <summary>
        /// Retrieves all environment variable names and their values from the current process.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Annotations.Throws(typeof(OutOfMemoryException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        IDictionary GetEnvironmentVariables();

        /// <summary>
        /// Retrieves all environment variable names and their values from the current process,
        /// or from the Windows operating system registry key for the current user or local machine.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(OutOfMemoryException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        IDictionary GetEnvironmentVariables(EnvironmentVariableTarget target);

        /// <summary>
        /// Gets the path to the system special folder that is identified by the specified enumeration.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(PlatformNotSupportedException))]
        string GetFolderPath(Environment.SpecialFolder folder);

        /// <summary>
        /// Gets the path to the system special folder that is identified by the specified enumeration,
        /// and uses a specified option for accessing special folders.
        /// </summary>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(PlatformNotSupportedException))]
        string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Retrieves the names of the logical drives on this computer in the form "driveletter:\".
        /// </summary>
        [ItemNotNull]
        [NotNull]
        string[] GetLogicalDrives();

        /// <summary>
        /// Creates, modifies, or deletes an environment variable stored in the current process.
        /// </summary>
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        void SetEnvironmentVariable([NotNull] string variable, [CanBeNull] string value);

        /// <summary>
        /// Creates, modifies, or deletes an environment variable stored in the current process
        /// or in the Windows operating system registry key reserved for the local machine.
        /// </summary>
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(System.Security.SecurityException))]
        void SetEnvironmentVariable([NotNull] string variable, [CanBeNull] string value, EnvironmentVariableTarget target);
    }
}
