/*
 * Implements IEnvironment by forwarding each property and method directly to System.Environment,
 * holding no state of its own. Variable names, the expansion input and a new current directory
 * pass through a null check before forwarding; every other argument goes straight through. A
 * shared Instance exists alongside the public default constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Internal
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SystemEnvironment : IEnvironment
    {
        #region IEnvironment Members

        public string CommandLine
        {
            get { return Environment.CommandLine; }
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public string CurrentDirectory
        {
            get { return Environment.CurrentDirectory; }
            // Changes the working directory of the whole process, not just the caller, so relative
            // paths resolved later on any thread are affected.
            set { Environment.CurrentDirectory = Always.PassThroughNonNull(value, nameof(value)); }
        }

        public int CurrentManagedThreadId
        {
            get { return Environment.CurrentManagedThreadId; }
        }

        public int ExitCode
        {
            get { return Environment.ExitCode; }
            // Setting ExitCode only records the value returned when the process ends normally; it
            // does not end the process.
            set { Environment.ExitCode = value; }
        }

        public bool HasShutdownStarted
        {
            get { return Environment.HasShutdownStarted; }
        }

        public bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        public bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        public string MachineName
        {
            get { return Environment.MachineName; }
        }

        public string NewLine
        {
            get { return Environment.NewLine; }
        }

        public OperatingSystem OSVersion
        {
            get { return Environment.OSVersion; }
        }

        public int ProcessorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public string StackTrace
        {
            // The trace is captured at the call, so it includes this getter's own frame.
            get { return Environment.StackTrace; }
        }

        public string SystemDirectory
        {
            get { return Environment.SystemDirectory; }
        }

        public int SystemPageSize
        {
            get { return Environment.SystemPageSize; }
        }

        public int TickCount
        {
            // Milliseconds since system start as an int, which wraps to negative after about 24.9
            // days; compare differences rather than absolute values.
            get { return Environment.TickCount; }
        }

        public string UserDomainName
        {
            get { return Environment.UserDomainName; }
        }

        public bool UserInteractive
        {
            get { return Environment.UserInteractive; }
        }

        public string UserName
        {
            get { return Environment.UserName; }
        }

        public Version Version
        {
            get { return Environment.Version; }
        }

        public long WorkingSet
        {
            get { return Environment.WorkingSet; }
        }

        public void Exit(int exitCode)
        {
            // Ends the process with the given code; code after this call does not run.
            Environment.Exit(exitCode);
        }

        public string ExpandEnvironmentVariables(string name)
        {
            // Replaces each %NAME% reference with that variable's value; names that are not
            // defined are left as written.
            return Environment.ExpandEnvironmentVariables(Always.PassThroughNonNull(name, nameof(name)));
        }

        public void FailFast(string message)
        {
            // Terminates the process immediately, without running pending finally blocks or
            // finalizers.
            Environment.FailFast(message);
        }

        public void FailFast(string message, Exception exception)
        {
            Environment.FailFast(message, exception);
        }

        public string[] GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs();
        }

        public string GetEnvironmentVariable(string variable)
        {
            // Returns null when the variable is not defined.
            return Environment.GetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)));
        }

        public string GetEnvironmentVariable(string variable, EnvironmentVariableTarget target)
        {
            return Environment.GetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), target);
        }

        /// <summary>
        /// Returns a new snapshot dictionary; later changes to the environment are not reflected in
        /// it.
        /// </summary>
        public IDictionary GetEnvironmentVariables()
        {
            return Environment.GetEnvironmentVariables();
        }

        public IDictionary GetEnvironmentVariables(EnvironmentVariableTarget target)
        {
            return Environment.GetEnvironmentVariables(target);
        }

        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        public string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option)
        {
            return Environment.GetFolderPath(folder, option);
        }

        public string[] GetLogicalDrives()
        {
            return Environment.GetLogicalDrives();
        }

        public void SetEnvironmentVariable(string variable, string value)
        {
            // A null or empty value removes the variable rather than setting it to an empty
            // string.
            Environment.SetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), value);
        }

        public void SetEnvironmentVariable(string variable, string value, EnvironmentVariableTarget target)
        {
            Environment.SetEnvironmentVariable(Always.PassThroughNonNull(variable, nameof(variable)), value, target);
        }

        #endregion

        /// <summary>
        /// Shared instance; because the class has no fields, it behaves the same as any newly
        /// constructed one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly SystemEnvironment Instance = new SystemEnvironment();
    }
}
