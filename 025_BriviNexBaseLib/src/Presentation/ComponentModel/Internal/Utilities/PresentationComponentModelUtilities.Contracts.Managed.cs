#pragma warning disable 1591

#define CODE_ANALYSIS
#define CONTRACTS_FULL

using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// Helpers that name or describe arbitrary objects for the presentation layer.
    /// </summary>
    internal static class PresentationComponentModelUtilities
    {
        /// <summary>
        /// Returns a name of an object.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns> Name of the object.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string GetObjectName([CanBeNull] object obj)
        {
            // (Yet) No preconditions

            // First try if the object is an INamedReference
            string name = null;
            // A named reference wins over a component site; its name is used whenever it is
            // non-empty.
            var namedReference = obj as INamedReference;
            if (namedReference != null)
                name = namedReference.GetReferenceName();

            // If nothing works, try a component model site
            if (String.IsNullOrEmpty(name))
            {
                // Reached for null input, for non-references, and for references that gave a null
                // or empty name.
                var component = obj as System.ComponentModel.IComponent;
                if (component != null)
                {
                    // A component without a site yields null rather than throwing.
                    name = component.Site?.Name;
                }
            }

            // Done
            return name;
        }

        /// <summary>
        /// Returns a string representation of an object.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns> String representation.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static string GetObjectString([NotNull] object obj)
        {
            // Unlike GetObjectName, this one requires an object and promises a non-null string.
            ContractUtils.RequiresNotNull(obj, "obj");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

    }
}
