using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Represents a format element.
    /// </summary>
    [ComVisible(false)]
    public class FormatElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatElement"/> class.
        /// </summary>
        public FormatElement(FormatElementType elementType)
        {
            ElementType = elementType;
        }

        /// <summary>
        /// Passed to custom formatting functions as their int? argument; the overloads shown here
        /// ignore it.
        /// </summary>
        public int? Cardinal { [Pure] get; set; }

        /// <summary>
        /// Set for CustomFormat elements and used by Format as the key into the custom specifier
        /// collection.
        /// </summary>
        [CanBeNull]
        public string? CustomSpecifier { [Pure] get; set; }

        /// <summary>
        /// Gets the type of the format element.
        /// </summary>
        public FormatElementType ElementType { [Pure] get; }

        /// <summary>
        /// Set for Literal elements; a null Literal adds nothing, because StringBuilder.Append
        /// ignores a null string.
        /// </summary>
        [CanBeNull]
        public string? Literal { [Pure] get; set; }

        /// <summary>
        /// Gets or sets the format parameter string.
        /// </summary>
        [CanBeNull]
        public string? Parameter { [Pure] get; set; }

        /// <summary>
        /// Determines whether this element occurs only once in the whole format.
        /// </summary>
        public bool SingleOccurrence { [Pure] get; set; }
    }
}
