using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine
{
    /// <summary>
    /// A simple standard implementation of <see cref="ICommandLineParameter"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public class CommandLineParameter : ICommandLineParameter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// The command line parameter name. Cannot be <c>null</c>.
        /// </param>
        /// <param name="description">
        /// The command line parameter description. Cannot be <c>null</c>.
        /// </param>
        // Requires NotNull     $name
        // Requires NotNull     $description
        public CommandLineParameter([NotNull] string name, [NotNull] string description)
        {
            // Both arguments are validated before assignment, so Name and Description are never
            // null.
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(description, nameof(description));

            // Get-only properties: a parameter is immutable once constructed.
            Description = description;
            Name = name;
        }

        #region ICommandLineParameter implementation

        /// <summary>
        /// Description.
        /// </summary>
        /// <value>
        /// A text describing the command line parameter.
        /// </value>
        public string Description { get; }

        /// <summary>
        /// Name.
        /// </summary>
        /// <value>
        /// A name of the command line parameter.
        /// </value>
        public string Name { get; }

        #endregion
    }
}
