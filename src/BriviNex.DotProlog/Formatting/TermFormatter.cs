using System;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.InputOutput.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Formatting
{
    /// <summary>
    /// Provides formatting services.
    /// </summary>
    [PublicAPI]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TermFormatter : ITermFormatter
    {
        /// <summary>
        /// Gets a default instance of the <see cref="TermFormatter"/> class.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static TermFormatter Default => new TermFormatter();

        public void Format(IStream stream, IFormattingParameters formattingParameters, Term term)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresNotNull(formattingParameters, nameof(formattingParameters));
            Always.RequiresNotNull(term, nameof(term));

            if (term.IsVariable)
            {
                // The cast relies on the IsVariable test above; the variable is written by its
                // name, not by its binding.
                var variable = (Variable)term;
                stream.Write(variable.Name);
                return;
            }

            if (term.IsNumber)
            {
                stream.Write(FormatNumber(formattingParameters, term));
                return;
            }

            // A null from ToString writes nothing instead of failing.
            stream.Write(term.ToString() ?? "");
        }

        /// <summary>
        /// Formats a Prolog number term.
        /// </summary>
        /// <param name="formattingParameters">Formatting parameters.</param>
        /// <param name="number">Term to format.</param>
        /// <returns>Formatted string.</returns>

        public string FormatNumber(IFormattingParameters formattingParameters, Term number)
        {
            // Argument checks
            Always.RequiresNotNull(formattingParameters, nameof(formattingParameters));
            Always.RequiresNotNull(number, nameof(number));
            Always.Requires(number.IsNumber, "Prolog term is not a number.");

            // The term is dereferenced before the type test, so the integer check and the cast
            // apply to the dereferenced term.
            Term numberTerm = number.Dereference();

            if (numberTerm.IsInteger)
            {
                var integer = (PInteger) numberTerm;
                // Invariant culture gives plain digits with a leading hyphen-minus, so -1234 is
                // written as "-1234" whatever the current culture is.
                return integer.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (numberTerm.IsFloat)
            {
                // The float's own text: invariant culture, with a decimal point always present.
                return numberTerm.ToString();
            }

            // Only a number that is neither an integer nor a float ends up here.
            throw new ArgumentException("Term is not a number.").SetErrorId("BriviNex.{06A3C140}");
        }
    }
}
