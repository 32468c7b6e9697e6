using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Reflection.Utilities
{
    /// <summary>
    /// Additional assembly utilities.
    /// </summary>
    /// <remarks>
    /// Some of the members of this class may rely on the availability of the .NET Framework (Full), or their
    /// semantics is different on .NET Core.
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [ComVisible(false)]
    public static class AssemblyUtilities2
    {
        // Constants

        /// <summary>
        /// The value of Assembly Configuration File "asm.v1" namespace.
        /// </summary>
        public const string
            AsmV1NamespaceName = "urn:schemas-microsoft-com:asm.v1";

        #region LoadFrom
        /// <summary>
        /// Loads the contents of an assembly file on the specified path.
        /// </summary>
        /// <param name="assemblyFile">The path and name of the file to load.</param>
        /// <param name="requestingPath">The path where assemblies will be searched for in case that some references will fail.</param>
        /// <returns>The loaded assembly.</returns>
        /// ###
        /// <seealso cat="AssemblyLocator.AssemblyFileLoadFrom(String)"/>
        /// ###
        /// <remarks>
        /// <para>
        /// If dependent assemblies are not found by default probing, they are searched for in the path specified in the input.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public static Assembly LoadFrom([NotNull] string assemblyFile, [CanBeNull] string requestingPath)
        {
            // Check pre-conditions
            Always.RequiresNotNull(assemblyFile, nameof(assemblyFile));
          
            // Logs entry with both arguments; a null requestingPath is formatted like any other
            // value.
            TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                "method: AssemblyUtilities.LoadFrom, place: Enter, assemblyFile: {0}, requestingPath: {1}",
                assemblyFile, requestingPath);

            // Do the work
            if (string.IsNullOrEmpty(requestingPath))
            {
                // With no requesting path, no resolve handler is attached and only default probing
                // applies.
                return Assembly.LoadFrom(assemblyFile);
            }

            // Captured by the handler below, so the lambda always sees this non-null local.
            string nonNullRequestingPath = requestingPath;

            ResolveEventHandler resolveEventHandler =
                delegate (object o, ResolveEventArgs args)
                {
                    // Only the simple name is used, so the version, culture and key of the request
                    // are ignored when looking in the folder.
                    AssemblyName reference = new AssemblyName(args.Name);
                    return LoadFromPath(nonNullRequestingPath, reference.Name);
                };

            // The handler is process-wide while attached, so resolves from other threads during
            // this window can also be served from the requesting path.
            AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;

            try
            {
                Assembly assembly = Assembly.LoadFrom(assemblyFile);
                TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                    "method: AssemblyUtilities.LoadFrom, place: LeaveFromLoadFrom, assembly: {0}", assembly);

                if (assembly == null)
                    return null;

                if (TraceSources.Reflection.AssemblyLoading.Switch.ShouldTrace(TraceEventType.Verbose))
                {
                    DumpLoadedAssemblies();
                }

                // References are loaded eagerly while the handler is still attached, so missing
                // dependencies resolve from the requesting path now rather than later, when they
                // would not.
                foreach (AssemblyName referencedAssemblyName in assembly.GetReferencedAssemblies())
                {
                    TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                        "method: AssemblyUtilities.LoadFrom, place: LoadReference, referencedAssemblyName: {0}",
                        referencedAssemblyName);
                    Assembly.Load(referencedAssemblyName);
                }

                return assembly;
            }
            finally
            {
                TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                    "method: AssemblyUtilities.LoadFrom, place: RemoveHandler");
                // Detached in finally so a throwing load never leaves the handler registered.
                AppDomain.CurrentDomain.AssemblyResolve -= resolveEventHandler;
            }
        }
        #endregion

        #region LoadFromPath
        /// <summary>
        /// Load assembly from the specified path.
        /// </summary>
        /// <param name="path">The path to the assembly.</param>
        /// <param name="name">Simple name of the assembly.</param>
        /// <returns>
        /// The loaded assembly or null if it is impossible to found a module.
        /// </returns>
        [CanBeNull]
        public static Assembly LoadFromPath([NotNull] string path, [NotNull] string name)
        {
            // Check pre-conditions
            Always.RequiresNotNull(path, nameof(path));
            Always.RequiresNotNull(name, nameof(name));

            TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                "method: AssemblyUtilities.LoadFromPath, place: Enter, path: {0}, name: {1}", path, name);

            // DLL
            string dllFile = Path.Combine(path, name) + ".DLL";
            // Only a file with the .DLL extension is tried; executables are not probed.
            if (File.Exists(dllFile))
            {
                TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                    "method: AssemblyUtilities.LoadFromPath, place: LoadFromDll, assemblyFile: {0}", dllFile);
                return Assembly.LoadFrom(dllFile);
            }

            // Not found
            TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Warning, 0,
                @"Cannot load assembly from path, file ""{0}"" does not exist.", dllFile);
            TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                "method: AssemblyUtilities.LoadFromPath, place: NotFound");
            // Returning null tells the runtime that resolution failed, and the original load then
            // throws.
            return null;
        }
        #endregion

        /// <summary>
        /// Runs only when verbose tracing is on, because it walks every loaded assembly.
        /// </summary>
        private static void DumpLoadedAssemblies()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string location = assembly.SafeGetLocation();
                TraceSources.Reflection.AssemblyLoading.SafeTraceEvent(TraceEventType.Verbose, 0,
                    "method: DumpLoadedAssemblies, assembly: {0}, location: {1}", assembly, location);
            }
        }
    }
}
