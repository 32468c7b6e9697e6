using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Assembly loading facilities.
    /// </summary>
    /// <remarks>
    /// Some of the members of this class may rely on the availability of the .NET Framework (Full), or their
    /// semantics is different on .NET Core.
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [ComVisible(false)]
    public static class AssemblyLoading
    {
        // Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly object
            SerializeLoadedAssemblies = new object();

        /// <summary>
        /// Snapshot from the last call; stays null until GetLoadedAssemblies runs once.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        private static Assembly[] _loadedAssemblyArray;

        /// <summary>
        /// Counts changes to the snapshot, so callers can compare two numbers instead of two
        /// arrays.
        /// </summary>
        private static int _loadedAssembliesSequenceNumber;


        // Methods

        #region FindLoadedAssembly

        /// <summary>
        /// Searches the collection of loaded assemblies for an assembly with a specified display name.
        /// </summary>
        /// <param name="assemblyNameString">
        /// The display name of the assembly to find.
        /// </param>
        /// <returns>
        /// The assembly that was found for the specified name, or <c>null</c> if an assembly with such a name
        /// could not be found.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method matches the specified display name against the simple name, version, culture,
        /// and public key token. Additional attributes such as assembly flags and the hash value are not considered.
        ///  </para>
        /// </remarks>
        [CanBeNull]
        public static Assembly FindLoadedAssembly([NotNull] string assemblyNameString)
        {
            return AppDomain.CurrentDomain.FindAssembly(Always.PassThroughNonNull(assemblyNameString, nameof(assemblyNameString)));
        }

        #endregion

        #region GetLoadedAssemblies

        /// <summary>
        /// Gets an array of assemblies that have been loaded into the execution context of this application domain.
        /// </summary>
        /// <returns>
        /// Sequence number (first value) and an array of loaded assemblies (second value).
        /// </returns>
        /// <remarks>
        /// The method returns the current loaded assemblies. If the current loaded assemblies differ from the
        /// loaded assemblies of the previous call, the sequence number is incremented.
        /// </remarks>
        public static (int, Assembly[]) GetLoadedAssemblies()
        {
            // The check and the update of the snapshot and counter must happen together, or two
            // callers could both increment for one change.
            lock (SerializeLoadedAssemblies)
            {
                var currentAssemblyArray = AppDomain.CurrentDomain.GetAssemblies();
                // Compared by full name and order, so the same set in a different order also
                // counts as a change. The first call always increments, which makes the first
                // returned number 1.
                if ((_loadedAssemblyArray == null) || (currentAssemblyArray.Length != _loadedAssemblyArray.Length)
                    || !currentAssemblyArray.Select(assembly => assembly.FullName)
                        .SequenceEqual(_loadedAssemblyArray.Select(assembly => assembly.FullName)))
                {
                    _loadedAssemblyArray = currentAssemblyArray;
                    _loadedAssembliesSequenceNumber++;
                }
                // The array is shared with every caller that saw the same sequence number, so
                // callers must not modify it.
                return (_loadedAssembliesSequenceNumber, _loadedAssemblyArray);
            }
        }

        #endregion
    }
}
