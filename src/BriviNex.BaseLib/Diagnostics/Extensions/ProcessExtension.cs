using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;

namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    // ReSharper disable UnusedMember.Global

    /// <summary>
    /// Provides additional functionality for objects of the <see cref="Process"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class ProcessExtension
    {
        /// <summary>
        /// Retrieves the normalized (= transformed to uppercase, trimmed) <see cref="Process.ProcessName"/> property value.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object that was started.
        /// </param>
        /// <returns>
        /// The normalized process name.
        /// </returns>
        [NotNull]
        public static string GetNormalizedProcessName([NotNull] this Process process)
        {
            // Unlike the Safe and Try members below, this reads ProcessName without a guard, so
            // its exceptions reach the caller.
            Always.RequiresNotNull(process, nameof(process));

            // Upper-casing uses the invariant culture so that the same name normalizes the same
            // way under every current culture; Trim then strips surrounding whitespace. For
            // example, " svc " becomes "SVC".
            return process.ProcessName.ToUpperInvariant().Trim();
        }

        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.Id"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object that was started.
        /// </param>
        /// <returns>
        /// The value of the <see cref="Process.Id"/> property - if available; if not, zero.
        /// </returns>
        /// <threadsafety static="false" instance="false"/>
        public static int SafeGetId([NotNull] this Process process)
        {
            // A null process throws here; only failures reading Id are turned into the fallback
            // value.
            Always.RequiresNotNull(process, nameof(process));

            // Zero is returned on failure, so a caller cannot tell a failed read from an id that
            // really is zero.
            return process.TryGetId(out int id) == null ? id : 0;
        }

        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.MainModule"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object that was started.
        /// </param>
        /// <returns>
        /// The value of the <see cref="Process.MainModule"/> property - if available; if not, <see langword="null"/>.
        /// </returns>
        /// <threadsafety static="false" instance="false"/>
        [CanBeNull]
        public static ProcessModule SafeGetMainModule([NotNull] this Process process)
        {
            // The null check throws; only the exception types caught by TryGetMainModule give a
            // null result.
            Always.RequiresNotNull(process, nameof(process));

            // Null means the module could not be read; the cause is dropped, and TryGetMainModule
            // returns it instead.
            return process.TryGetMainModule(out ProcessModule mainModule) == null ? mainModule : null;
        }


        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.ProcessName"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object to retrieve the processName for.
        /// </param>
        [CanBeNull]
        public static string SafeGetProcessName([NotNull] this Process process)
        {
            // A null process throws; only the exception types caught by TryGetProcessName give a
            // null result.
            Always.RequiresNotNull(process, nameof(process));

            // Null signals failure; callers that need the reason should call TryGetProcessName.
            return process.TryGetProcessName(out string processName) == null ? processName : null;
        }

        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.Id"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object that was started.
        /// </param>
        /// <param name="id">
        /// The value of the <see cref="Process.Id"/> property.
        /// </param>
        /// <returns>
        /// Exception if the value is not available; 
        /// </returns>
        /// <threadsafety static="false" instance="false"/>
        [CanBeNull]
        public static Exception TryGetId([NotNull] this Process process, out int id)
        {
            // The process is checked before the out value is assigned, so a null argument throws
            // instead of returning an exception.
            Always.RequiresNotNull(process, nameof(process));

            // The out value is set before the try block so that it is definitely assigned, and
            // holds zero on every failure path.
            id = 0;
            try
            {
                // Reading Id throws InvalidOperationException when the object has no associated
                // process, for example one that was never started.
                id = process.Id;
            }
            catch (InvalidOperationException exception)
            {
                // The exception is returned, not thrown; only this type is caught, and any other
                // type still propagates.
                return exception;
            }
            // Null means success, and the caller reads id.
            return null;
        }

        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.MainModule"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object that was started.
        /// </param>
        /// <param name="mainModule">
        /// The value of the <see cref="Process.MainModule"/> property.
        /// </param>
        /// <returns>
        /// Exception if the value is not available.
        /// </returns>
        /// <threadsafety static="false" instance="false"/>
        [CanBeNull]
        public static Exception TryGetMainModule([NotNull] this Process process, [CanBeNull] out ProcessModule mainModule)
        {
            // A null process throws rather than producing a returned exception.
            Always.RequiresNotNull(process, nameof(process));

            // Assigned first so that the out value is null on every failure path.
            mainModule = null;
            try
            {
                // Reading MainModule can fail in several ways, such as a process that has exited
                // or one whose modules cannot be enumerated; the handlers below cover three
                // exception types.
                mainModule = process.MainModule;
            }
            catch (InvalidOperationException exception)
            {
                // Returned rather than thrown, matching the Try pattern; mainModule stays null.
                return exception;
            }
            catch (NotSupportedException exception)
            {
                // Also returned; mainModule stays null.
                return exception;
            }
            catch (Win32Exception exception)
            {
                // Access and enumeration failures from the operating system arrive as
                // Win32Exception and are returned the same way. Exception types not caught here
                // still propagate.
                return exception;
            }
            // Null means success; mainModule can be used.
            return null;
        }

        /// <summary>
        /// Platform Invoke helper method that wraps the <see cref="Process.ProcessName"/> retrieval and
        /// corresponding error handling.
        /// </summary>
        /// <param name="process">
        /// The <see cref="Process"/> object to retrieve the processName for.
        /// </param>
        /// <param name="processName">
        /// The value of the <see cref="Process.ProcessName"/> property.
        /// </param>
        /// <returns>
        /// Exception if the value is not available; 
        /// </returns>
        [CanBeNull]
        public static Exception TryGetProcessName([NotNull] this Process process, [CanBeNull] out string processName)
        {
            // A null process throws before any out value is assigned.
            Always.RequiresNotNull(process, nameof(process));

            // Set to null first so that every failure path leaves it null.
            processName = null;
            try
            {
                // ProcessName throws InvalidOperationException when there is no associated process
                // or it has exited.
                processName = process.ProcessName;
            }
            catch (InvalidOperationException exception)
            {
                // Returned instead of thrown; processName stays null.
                return exception;
            }
            catch (NotSupportedException exception)
            {
                // NotSupportedException is returned the same way, for example for a process on a
                // remote computer.
                return exception;
            }
            // Null means success and processName holds the name.
            return null;
        }

    }
}
