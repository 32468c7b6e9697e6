using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.CommandLine
{
    /// <summary>
    /// A simple standard memory-based implementation of <see cref="IConfigureCommandLineOptions"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MemoryConfigureCommandLineOptions : IConfigureCommandLineOptions
    {
        #region IConfigureCommandLineOptions implementation

        /// <summary>
        /// Clears the contents of this options.
        /// </summary>
        // Modifies Nothing
        public void Clear()
        {
            // Both lists are cleared in place, so references obtained earlier through
            // ParameterList or OptionList see them empty.
            ParameterList.Clear();
            OptionList.Clear();
        }

        /// <summary>
        /// Copies the content of this options to and <paramref name="other"/> options.
        /// </summary>
        /// <param name="other">
        /// The other options. Cannot be <c>null</c>.
        /// </param>
        // Requires NotNull    $other
        // Modifies other
        public void CopyTo([NotNull] IConfigureCommandLineOptions other)
        {
            // Entries are appended to the target without clearing it, so copying twice adds
            // duplicates, and the same option objects are shared, not cloned.
            Always.RequiresNotNull(other, nameof(other));
            // Parameters are copied before options, and each list keeps its insertion order.
            foreach (ICommandLineParameter parameter in ParameterList)
            {
                other.AddParameter(parameter);
            }
            foreach (ICommandLineOption option in OptionList)
            {
                other.AddOption(option);
            }
        }

        /// <summary>
        /// Adds the specified <paramref name="commandLineOption"/>.
        /// </summary>
        /// <param name="commandLineOption">
        /// The command line option to add. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The specified <paramref name="commandLineOption"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $commandLineOption
        // Modifies this
        public void AddOption(ICommandLineOption commandLineOption)
        {
            // Duplicates are not checked for; adding the same option twice stores it twice.
            Always.RequiresNotNull(commandLineOption, nameof(commandLineOption));

            // Direct additions to the public list bypass this null check.
            OptionList.Add(commandLineOption);
        }

        /// <summary>
        /// Adds the specified <paramref name="commandLineParameter"/>.
        /// </summary>
        /// <param name="commandLineParameter">
        /// The command line parameter to add. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The specified <paramref name="commandLineParameter"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $commandLineParameter
        // Modifies this
        public void AddParameter(ICommandLineParameter commandLineParameter)
        {
            // As with options, duplicate parameters are kept.
            Always.RequiresNotNull(commandLineParameter, nameof(commandLineParameter));

            ParameterList.Add(commandLineParameter);
        }

        /// <summary>
        /// Gets the list of command-line parameters.
        /// </summary>
        /// <value>
        /// List of command-line parameter objects. This object is never <c>null</c>.
        /// </value>
        [ItemNotNull]
        [NotNull]
        public List<ICommandLineParameter> ParameterList { get; } = new List<ICommandLineParameter>();

        /// <summary>
        /// Gets the list of command-line options.
        /// </summary>
        /// <value>
        /// List of command-line option objects. This object is never <c>null</c>.
        /// </value>
        [ItemNotNull]
        [NotNull]
        public List<ICommandLineOption> OptionList { get; } = new List<ICommandLineOption>();

        #endregion
    }
}
