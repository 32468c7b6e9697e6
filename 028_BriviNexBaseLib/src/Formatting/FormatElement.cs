using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Represents a format element, either a format literal or a parametrized format specifier/placeholder.
    /// </summary>
    [ComVisible(false)]
    public class FormatElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatElement"/> class.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        public FormatElement(FormatElementType elementType)
        {
            // The type is fixed for the element's lifetime. The text properties can be set
            // afterwards and may stay null.
            ElementType = elementType;
        }

        /// <summary>
        /// Gets or sets the custom specifier.
        /// </summary>
        /// <value>
        /// The custom specifier.
        /// </value>
        [CanBeNull]
        public string CustomSpecifier
        {
            // The formatter reads null as empty. For Specifier and Condition elements this text
            // selects the behaviour.
            get; set;
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>
        /// The type of the element.
        /// </value>
        public FormatElementType ElementType
        {
            get; private set;
        }

        /// <summary>
        /// Gets or sets the literal.
        /// </summary>
        /// <value>
        /// The literal.
        /// </value>
        [CanBeNull]
        public string Literal
        {
            // For Format elements this is the standard-format key. For Condition elements it is
            // the text used when the condition is false.
            get; set;
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        [CanBeNull]
        public string Parameter
        {
            get;
            set;
        }
    }
}
