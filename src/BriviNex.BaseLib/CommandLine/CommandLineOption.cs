using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine
{
    /// <summary>
    /// A base class for implementation of command line options.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public abstract class CommandLineOption : ICommandLineOption
    {
        #region Class members

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="longName">
        /// Value to be assigned to the LongName property. Cannot be <c>null</c>.
        /// </param>
        /// <param name="shortName">
        /// Value to be assigned to the ShortName property. Cannot be <c>null</c>.
        /// </param>
        /// <param name="description">
        /// Value to be assigned to the Description property. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///  <paramref name="longName"/>, <paramref name="shortName"/>,
        /// or <paramref name="description"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull       $longName
        // Requires NotNull       $shortName
        // Requires NotNull       $description
        // Modifies Nothing
        // Ensures Description  == (String) ($description)
        // Ensures LongName  == (String) ($longName)
        // Ensures ShortName  == (String) ($shortName)
        protected CommandLineOption([NotNull] string longName, [NotNull] string shortName, [NotNull] string description)
        {
            // All three names are checked before any property is assigned, so a failed
            // construction leaves no partial state.
            Always.RequiresNotNull(longName, nameof(longName));
            Always.RequiresNotNull(shortName, nameof(shortName));
            Always.RequiresNotNull(description, nameof(description));
            // The properties are get-only, so these values never change after construction;
            // PrefixWith returns a new option instead.
            Description = description;
            LongName = longName;
            ShortName = shortName;
        }

        #endregion

        #region ICommandLineOption implementation

        /// <summary>
        /// Description.
        /// </summary>
        /// <value>
        /// A text describing the command line option.
        /// </value>
        public string Description { get; }

        /// <summary>
        /// Long name.
        /// </summary>
        /// <value>
        /// A long name of the command line option.
        /// </value>
        public string LongName { get; }

        /// <summary>
        /// Shortt name.
        /// </summary>
        /// <value>
        /// A short name of the command line option.
        /// </value>
        public string ShortName { get; }

        /// <summary>
        /// Returns a new command line option with the specified prefixes.
        /// </summary>
        /// <param name="longPrefix">
        /// A string to prefix the <see cref="LongName"/> property value of the returned command line option.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <param name="shortPrefix">
        /// A string to prefix the <see cref="ShortName"/> property value of the returned command line option.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <param name="descriptionPrefix">
        /// A string to prefix the <see cref="Description"/> property value of the returned command line option.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// The new command line option.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///  <paramref name="longPrefix"/>, <paramref name="shortPrefix"/> or <paramref name="descriptionPrefix"/> is
        /// a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $longPrefix
        // Requires NotNull     $shortPrefix
        // Requires NotNull     $descriptionPrefix
        // Ensures NotNull      Return
        // Modifies Nothing
        [MustUseReturnValue]
        public abstract ICommandLineOption PrefixWith(string longPrefix, string shortPrefix, string descriptionPrefix);

        #endregion
    }
}
