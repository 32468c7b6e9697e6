using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Represents a (multithread or multiprocess) exclusive execution region.
    /// Provides a method to declare the start of exclusive execution.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ExclusiveExecutionRegion
    {
        /// <summary>
        /// Null is allowed; otherwise the name must be non-empty and contain no backslash. The
        /// object invariant checks this.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly string _regionName;
        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusiveExecutionRegion"/> class.
        /// </summary>
        public ExclusiveExecutionRegion()
            : this(null, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExclusiveExecutionRegion"/> class.
        /// </summary>
        /// <param name="regionName">Region name; must not contain a backslash, can be null reference.</param>
        /// <param name="global">Determines whether the region spans multiple processes.</param>
        /// <outputrange>
        ///  <paramref name="regionName"/> is not null and <see cref="IsValidRegionName"/> of it is false.
        ///  </outputrange>
        public ExclusiveExecutionRegion([CanBeNull] string regionName, bool global)
        {
            // An empty string or a name with a backslash is rejected. Null is accepted.
            Contract.Requires<ArgumentException>(regionName == null || IsValidRegionName(regionName),
                "regionName is not a null reference or a valid region name.",
                @"(regionName == null) || IsValidRegionName(regionName)");
        }

        /// <summary>
        /// Validates the region name, i.e. determines whether its format is valid.
        /// </summary>
        /// <param name="regionName">Name of the region.</param>
        /// <returns>
        /// 	<c>true</c> if the specified region name is valid; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Valid region name cannot be an empty string, or a null reference,
        /// and cannot contain a backslash character.
        /// </para>
        /// </remarks>
        [ContractAnnotation("null => false")]
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool IsValidRegionName([CanBeNull] string regionName)
        {
            // The null or empty check comes first, so Contains is never called on null. The
            // backslash is excluded presumably because it is the separator in kernel object names.
            return (!string.IsNullOrEmpty(regionName)) && (!regionName.Contains(@"\"));
        }

        /// <summary>
        /// Gets a value determining whether the <see cref="ExclusiveExecution"/> instances constructed
        /// from this instance are valid beyond single process. This normally means that the region will be mutually
        /// exclusive over all processes, rather than over a single process.
        /// </summary>
        public bool Global
        {
            // Read-only; set only through the constructor.
            get;
        }

        /// <summary>
        /// Starts a (possibly multiprocess) exclusive execution and waits until it is allowed to proceed.
        /// </summary>
        /// <returns>Instance of a class representing the execution, to be disposed at the end of it
        /// (typical C# <b>using</b> clause does the right thing).</returns>
        [NotNull]
        public ExclusiveExecution WaitBegin()
        {
            // Never returns null. The caller must dispose the result to end the exclusive
            // execution.
            ContractUtils.EnsuresNotNullResult<ExclusiveExecution>();

            return null;
        }

        /// <summary>
        /// Starts a (possibly multiprocess) exclusive execution and waits until it is allowed to proceed.
        /// </summary>
        /// <param name="millisecondsLockTimeout">Timeout to wait for entering the execution.</param>
        /// <returns>
        /// Instance of a class representing the execution, to be disposed at the end of it
        /// (typical C# <b>using</b> clause does the right thing).
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "WaitBegin is designed to only return a new instance. Caller is responsible for disposing it.")]
        public ExclusiveExecution WaitBegin(int millisecondsLockTimeout)
        {
            // Never returns null. The caller owns the returned instance and must dispose it, which
            // is why the disposal warning is suppressed.
            ContractUtils.EnsuresNotNullResult<ExclusiveExecution>();
            return null;
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_regionName == null || IsValidRegionName(_regionName),
                "RegionName is not a null reference or a valid region name.",
                @"(_regionName == null) || IsValidRegionName(_regionName)");
        }
    }
}
