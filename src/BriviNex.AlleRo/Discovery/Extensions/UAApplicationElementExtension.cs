using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
    /// <summary>
    /// Extension class providing extension methods for the <see cref="UAApplicationElement"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class UAApplicationElementExtension
    {
        /// <summary>
        /// Returns whether the given application element has a specific server capability indicated by a value from
        /// the standard OPC server capability nomenclature identifiers (<see cref="UAIdentifiers.ServerCapability"/>).
        /// </summary>
        /// <param name="applicationElement">The application element to operate on.</param>
        /// <param name="capabilityIdentifier">A capability identifier, typically a value from <see cref="UAIdentifiers.ServerCapability"/>.</param>
        /// <returns>
        /// <c>True</c> if the application has the capability; <c>False</c> if it does not have the capability, <c>null</c>
        /// if the check cannot be made because the capability set is not known.
        /// </returns>
        /// <seealso cref="UAApplicationElement.ServerCapabilitySet"/>
        /// <seealso cref="UAIdentifiers.ServerCapability"/>
        [Throws(typeof(ArgumentNullException))]
        public static bool? HasCapability([NotNull] this UAApplicationElement applicationElement, [NotNull] string capabilityIdentifier)
        {
            // Both arguments are checked before use, so the null-conditional below applies only to
            // the capability set.
            Always.RequiresNotNull(applicationElement, nameof(applicationElement));
            Always.RequiresNotNull(capabilityIdentifier, nameof(capabilityIdentifier));

            // Returns null, not false, when the capability set is unknown, so callers can tell
            // "not reported" apart from "absent".
            return (applicationElement.ServerCapabilitySet)?.Contains(capabilityIdentifier);
        }
    }
}
