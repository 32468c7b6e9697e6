using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Transfer;

namespace BriviNex.BaseLib.ComponentModel.Linking.Internal
{
    /// <summary>
    /// Contains internal utility methods for argument linking.
    /// </summary>
    [CLSCompliant(true), System.Runtime.InteropServices.ComVisible(false)]
    public static class ArgumentLinkingUtilities
    {
        /// <summary>
        /// Represents a "rich" indication which arguments are input and which are output.
        /// </summary>
        /// <param name="argumentsType">Arguments type.</param>
        /// <param name="argumentsPathElements">Reference path of the place, where
        /// the directions are determined. Arguments directions may be "local" for the place.</param>
        public static ArgumentDirections DetermineDirections([NotNull] Type argumentsType, [NotNull] string[] argumentsPathElements)
        {
            // Both arguments are required even though an empty path array is accepted.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(argumentsType, "argumentsType");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(argumentsPathElements, "argumentsPathElements");

            // The result is always the default value of ArgumentDirections, whatever the type and
            // path.
            return default (ArgumentDirections);
        }

        /// <summary>
        /// Determines the directions of arguments, using the "default direction" if not specified otherwise.
        /// </summary>
        /// <param name="elementPathSegments">Element path segments.</param>
        public static ArgumentDirections GetArgumentDirections([NotNull] IEnumerable<ElementPathSegment> elementPathSegments)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementPathSegments, "elementPathSegments");

            // The result is always the default value of ArgumentDirections here as well.
            return default (ArgumentDirections);
        }

        /// <summary>
        /// Determines the directions of arguments, using the specified "default direction" if not specified otherwise.
        /// </summary>
        /// <param name="elementPathSegments">Element path segments.</param>
        /// <param name="defaultArgumentDirections">Default argument direction.</param>
        public static ArgumentDirections GetArgumentDirections([NotNull] IEnumerable<ElementPathSegment> elementPathSegments,
            ArgumentDirections defaultArgumentDirections)
        {
            // The given default direction does not reach the result, which is always the default
            // value of ArgumentDirections.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementPathSegments, "elementPathSegments");

            return default (ArgumentDirections);
        }

        /// <summary>
        /// Makes an argument linking target.
        /// </summary>
        /// <param name="argumentDirections">Argument directions, as determined by a property.</param>
        /// <param name="arguments">Arguments object itself.</param>
        /// <param name="argumentsPathElements">Path elements, that describe an object that holds the
        /// <paramref name="arguments" /> object.</param>
        /// <param name="effectiveDirections">Argument directions to actually use -- if not determined,
        /// it is the one already obtained from the arguments object.</param>
        /// <param name="argumentLinkingTarget">Resulting linking target, null if the first parameter was
        /// specified as <see cref="ArgumentDirections.None" />.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
                    MessageId = "4#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
                    MessageId = "3#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
                    MessageId = "1")]
        public static void MakeArgumentLinkingTarget(ArgumentDirections argumentDirections,
            [NotNull] object arguments, [NotNull] string[] argumentsPathElements,
            out ArgumentDirections effectiveDirections, [CanBeNull] out LinkingTarget argumentLinkingTarget)
        {
            // The checks cover only the reference arguments, since argumentDirections is a value
            // type and cannot be null.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(arguments, "arguments");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(argumentsPathElements, "argumentsPathElements");

            // Both out parameters must be assigned before the method returns; the target always
            // comes back null and the directions as None.
            argumentLinkingTarget = default (LinkingTarget);
            effectiveDirections = ArgumentDirections.None;
        }


        /// <summary>
        /// Makes a target path segment array from specified object and its path elements.
        /// </summary>
        /// <param name="objectType">Type of the object whose segment is at the end of this array.</param>
        /// <param name="pathElements">Path elements that follow the object being described.</param>
        [NotNull]
        public static ElementPathSegment[] MakeTargetPathSegmentArray([NotNull] Type objectType, [NotNull] string[] pathElements)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(objectType, "objectType");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(pathElements, "pathElements");
            // The postcondition is stated over IEnumerable of ElementPathSegment, while the method
            // returns an array of that type.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<ElementPathSegment>>();

            // This returns the default of the array type, which the non-null postcondition above
            // does not allow.
            return default (ElementPathSegment[]);
        }

        /// <summary>
        /// Parses the specified string literal and retrieves the string.
        /// </summary>
        /// <param name="input">String literal to parse.</param>
        [NotNull]
        public static string ParseStringLiteral([NotNull] string input)
        {
            // An empty string passes this check; only null is rejected.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(input, "input");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            // This returns the default of string, which the non-null postcondition above does not
            // allow.
            return default (string);
        }
    }
}
