using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using CAS = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// This class represents a specifier element.
    /// </summary>
    [CAS("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class SpecifierElement
    {
        /// <summary>
        /// Parses the specified format specifier and creates a <see cref="SpecifierElement"/> object.
        /// </summary>
        /// <param name="specifier">The specifier.</param>
        /// <returns>
        /// <see cref="SpecifierElement"/> object.
        /// </returns>
        [NotNull]
        [CAS("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static SpecifierElement Parse([NotNull] string specifier)
        {
            ContractUtils.RequiresNotNull(specifier, nameof(specifier));
            ContractUtils.EnsuresNotNullResult<SpecifierElement>();

            var specifierElement = new SpecifierElement();

            if (specifier.Length < 2) // Needs to be at least two characters long (brace + char), otherwise it is an invalid element
                throw new FormatException();

            // The first character is never examined; checking starts at index 1, so "{a" and "xa"
            // both pass.
            var i = 1;

            if (!IsStartCharacter(specifier[i])) // First character has to be valid one of this element
                throw new FormatException();

            // The remaining characters must be letters, digits, '@' or '_', optionally ended by
            // "()". "{ab1" and "{a()" are valid; "{a(", "{a()x" and "{1" throw.
            while (++i < specifier.Length)
            {
                var c = specifier[i];
                switch (c)
                {
                    case ')': // Strictly not needed (invalid character anyway), but nicer error message
                        throw new FormatException();
                    case '(':
                        if (i == specifier.Length - 1) // Cannot be last character
                            throw new FormatException();

                        if (specifier[++i] != ')') // The closing parenthesis is mandatory
                            throw new FormatException();

                        // After this the loop condition fails, so "()" can only be the last two
                        // characters.
                        if (++i != specifier.Length) // Make sure this character is the last one we need
                            throw new FormatException();
                        specifierElement.HasParameter = true; // We know we have a parameter already
                        break;
                    default:
                        if (!IsPartCharacter(c)) // Some specific character
                            throw new FormatException();
                        break;
                }
            }

            // Format keeps the whole input, including the first character but without any "()".
            specifierElement.Format = specifierElement.HasParameter ? specifier.Substring(0, specifier.Length - 2) : specifier;
            return specifierElement;
        }


        private static bool IsPartCharacter(char c)
        {
            // char.IsDigit accepts Unicode decimal digits from any script.
            return IsStartCharacter(c) || char.IsDigit(c);
        }

        private static bool IsStartCharacter(char c)
        {
            // char.IsLetter accepts any Unicode letter, not only ASCII.
            return c == '@' || char.IsLetter(c) || c == '_';
        }


        [CanBeNull]
        public string DefaultParameter { get; set; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Format
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _format;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                Contract.EndContractBlock();
                _format = value;
            }
        }

        public bool HasParameter { get; set; }


        public override string ToString()
        {
            return Format + (HasParameter ? "()" : "");
        }


        // ReSharper disable once UnusedParameter.Local UnusedMember.Local
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_format != null);
        }

        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _format = "";
    }
}
