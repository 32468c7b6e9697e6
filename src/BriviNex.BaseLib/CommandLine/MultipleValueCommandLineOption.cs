using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.CommandLine
{
    /// <summary>
    /// A command line option that can have multiple values.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public class MultipleValueCommandLineOption : CommandLineOption, IMultipleValueCommandLineOption
    {
        /// <summary>
        /// Constructor.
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
        /// <param name="parameterName">
        /// Value to be assigned to the ParameterName property. Cannot be <c>null</c>.
        /// </param>
        /// <param name="evaluateAction">
        /// Method to be called when <see cref="Evaluate"/> is called. Cannot be <c>null</c>.
        /// </param>
        public MultipleValueCommandLineOption([NotNull] string longName, [NotNull] string shortName,
            [NotNull] string description, [NotNull] string parameterName,
            [NotNull] Action<IEnumerable<string>> evaluateAction)
            : base(longName, shortName, description)
        {
            // The three names are checked in the base constructor before these two checks run.
            Always.RequiresNotNull(parameterName, nameof(parameterName));
            Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

            // The action is shared with every option created by PrefixWith.
            _evaluateAction = evaluateAction;
            ParameterName = parameterName;
        }

        #region IMultipleValueCommandLineOption implementation

        /// <summary>
        /// Evaluates the specified <paramref name="values"/> collection of strings.
        /// </summary>
        /// <param name="values">
        /// Collection of strings to be evaluated. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="values"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        public void Evaluate(IEnumerable<string> values)
        {
            // The values are handed to the action unchanged, so an empty collection reaches it
            // as-is.
            Always.RequiresNotNull(values, nameof(values));

            _evaluateAction(values);
        }

        /// <summary>
        /// Parameter name.
        /// </summary>
        /// <value>
        /// Name of the command line parameter associated with the values.
        /// </value>
        public string ParameterName { get; }

        #endregion

        /// <summary>
        /// Returns a new multiple value command line option with the specified prefixes.
        /// </summary>
        /// <param name="longPrefix">
        /// A string to prefix the <see cref="CommandLineOption.LongName"/> property value of the returned command line option.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <param name="shortPrefix">
        /// A string to prefix the <see cref="CommandLineOption.ShortName"/> property value of the returned command line option.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <param name="descriptionPrefix">
        /// A string to prefix the <see cref="CommandLineOption.Description"/> property value of the returned command line option.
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
        public override ICommandLineOption PrefixWith(string longPrefix, string shortPrefix, string descriptionPrefix)
        {
            // Each prefix is prepended as-is, with no separator: long prefix "db-" on long name
            // "host" gives "db-host".
            Always.RequiresNotNull(longPrefix, nameof(longPrefix));
            Always.RequiresNotNull(shortPrefix, nameof(shortPrefix));
            Always.RequiresNotNull(descriptionPrefix, nameof(descriptionPrefix));

            // ParameterName is not prefixed, and the new option calls the same action as this one.
            return new MultipleValueCommandLineOption(longPrefix + LongName, shortPrefix + ShortName,
                descriptionPrefix + Description, ParameterName, _evaluateAction);
        }

        /// <summary>
        /// Shared by reference between this option and every prefixed copy made from it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Action<IEnumerable<string>> _evaluateAction;
    }
}
