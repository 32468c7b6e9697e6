using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using CAS = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Formatter of the <see cref="ICustomFormatter"/> type that is capable of supporting custom format specifiers.
    /// </summary>
    /// <typeparam name="TArg">
    /// The type of the argument to format. This will also be the base type for specifier formatting; all
    /// the specifier formatting functions with 'TDerived' type parameter must have their <see cref="TDerived"/>
    /// type parameter constrained to (derived from, or equal to) <see cref="TArg"/> type.
    /// </typeparam>
    [CAS("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public partial class CommonFormatter<TArg> : ICustomFormatter
    {
        /// <summary>
        /// Keyed by each specifier's name (its Format text without any parentheses), so one name can hold only one
        /// definition. Add throws ArgumentException on a duplicate key.
        /// </summary>
        private class CustomSpecifierCollection : KeyedCollection<string, CustomSpecifierEntry>
        {
            [NotNull]
            protected override string GetKeyForItem(CustomSpecifierEntry item)
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The key is the specifier string as given to SpecifierElement.Parse, without
                // any trailing "()". Lookups compare it by ordinal equality.
                return GetSpecifierName(item.SpecifierElement.Format);
            }
        }

        /// <summary>
        /// Pairs a parsed specifier with the function that formats for it. Every function is stored
        /// in the four-argument form, with the parameter text as the second argument.
        /// </summary>
        private struct CustomSpecifierEntry
        {
            public CustomSpecifierEntry([NotNull] SpecifierElement specifierElement,
                [NotNull] Func<TArg, string, IFormatProvider, string> formattingFunction)
            {
                ContractUtils.RequiresNotNull(specifierElement, nameof(specifierElement));
                ContractUtils.RequiresNotNull(formattingFunction, nameof(formattingFunction));
                Contract.EndContractBlock();

                SpecifierElement = specifierElement;
                FormattingFunction = formattingFunction;
            }


            [NotNull]
            public SpecifierElement SpecifierElement { get; private set; }

            [NotNull]
            public Func<TArg, string, IFormatProvider, string> FormattingFunction { get; private set; }


            // ReSharper disable once UnusedParameter.Local UnusedMember.Local
            [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(SpecifierElement != null);
                Contract.Invariant(FormattingFunction != null);
            }
        }

        [NotNull]
        private readonly CustomSpecifierCollection _customSpecifierCollection = new CustomSpecifierCollection();

        [NotNull]
        private static string GetSpecifierName([NotNull] string format)
        {
            var index = format.IndexOf('(');
            return index < 0 ? format : format.Substring(0, index);
        }

        /// <summary>
        /// Empty means there is no default. Format then needs a non-empty format string of its own.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultFormat = "";

        /// <summary>
        /// Maps each format string seen by Format to its parsed sections, so each distinct string
        /// is parsed only once per formatter. It is read and written only under _serialize.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, IEnumerable<IEnumerable<FormatElement>>> _parseFormatCache =
            new Dictionary<string, IEnumerable<IEnumerable<FormatElement>>>();

        /// <summary>
        /// Single lock guarding the default format, the specifier collection, the standard formats,
        /// the parse cache and the lazily created parser.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Standard formats are keyed by the literal of a Format element. The function receives
        /// only the format provider, never the argument.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, Func<IFormatProvider, string>> _standardFormatDictionary = new Dictionary
            <
                string, Func<IFormatProvider, string>>();

        [CanBeNull]
        private FormatParser _formatParser;


        /// <summary>
        /// Gets or sets the default format string.
        /// </summary>
        /// <value>
        /// The default format string.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DefaultFormat
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                lock (_serialize) return _defaultFormat;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                Contract.EndContractBlock();

                lock (_serialize) _defaultFormat = value;
            }
        }

        /// <summary>
        /// Defines a custom specifier.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier.</param>
        /// <param name="formattingFunction">The formatting function.</param>
        [ContractVerification(false)]
        public void DefineCustomSpecifier([NotNull] string formatSpecifier,
            [NotNull] Func<TArg, IFormatProvider, string> formattingFunction)
        {
            ContractUtils.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            ContractUtils.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Contract.Requires<ArgumentException>(!IsCustomSpecifierDefined(formatSpecifier));

            // Goes through the generic overload with TArg, which wraps the function and drops the
            // parameter text.
            DefineCustomSpecifier<TArg>(formatSpecifier, formattingFunction);
        }

        /// <summary>
        /// Defines a custom specifier.
        /// </summary>
        /// <typeparam name="TDerived">
        /// The type of the argument, inferred from the corresponding argument of the actual method.
        /// </typeparam>
        /// <param name="formatSpecifier">The format specifier.</param>
        /// <param name="formattingFunction">The formatting function.</param>
        [ContractVerification(false)]
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier,
            [NotNull] Func<TDerived, IFormatProvider, string> formattingFunction)
            where TDerived : TArg
        {
            ContractUtils.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            ContractUtils.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Contract.Requires<ArgumentException>(!IsCustomSpecifierDefined(formatSpecifier));

            // The cast runs at format time. An argument that is not a TDerived throws
            // InvalidCastException there, not at definition. The parameter text is ignored.
            DefineCustomSpecifier(formatSpecifier,
                (arg, parameter, formatProvider) => formattingFunction((TDerived) arg, formatProvider));
        }

        /// <summary>
        /// Defines a custom specifier.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier.</param>
        /// <param name="formattingFunction">The formatting function.</param>
        [ContractVerification(false)]
        public void DefineCustomSpecifier([NotNull] string formatSpecifier,
            [NotNull] Func<TArg, string, IFormatProvider, string> formattingFunction)
        {
            ContractUtils.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            ContractUtils.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Contract.Requires<ArgumentException>(!IsCustomSpecifierDefined(formatSpecifier));

            lock (_serialize)
            {
                // Parsing checks the specifier syntax and throws FormatException before anything
                // is stored.
                var element = SpecifierElement.Parse(formatSpecifier);
                // Add throws ArgumentException if the same specifier text is already defined.
                _customSpecifierCollection.Add(new CustomSpecifierEntry(element, formattingFunction));
            }
        }

        /// <summary>
        /// Defines a custom specifier.
        /// </summary>
        /// <typeparam name="TDerived">
        /// The type of the argument, inferred from the corresponding argument of the actual method.
        /// </typeparam>
        /// <param name="formatSpecifier">The format specifier.</param>
        /// <param name="formattingFunction">The formatting function.</param>
        [ContractVerification(false)]
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier,
            [NotNull] Func<TDerived, string, IFormatProvider, string> formattingFunction)
            where TDerived : TArg
        {
            ContractUtils.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            ContractUtils.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Contract.Requires<ArgumentException>(!IsCustomSpecifierDefined(formatSpecifier));

            // The cast runs at format time, so a mismatched argument fails there with
            // InvalidCastException.
            DefineCustomSpecifier(formatSpecifier,
                (arg, parameter, formatProvider) => formattingFunction((TDerived) arg, parameter, formatProvider));
        }

        /// <summary>
        /// Defines the standard format.
        /// </summary>
        /// <param name="formatString">The format string.</param>
        /// <param name="customFormatFunction">The custom format function.</param>
        [CAS("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString,
            [NotNull] Func<IFormatProvider, string> customFormatFunction)
        {
            ContractUtils.RequiresNotNull(formatString, nameof(formatString));
            ContractUtils.RequiresNotNull(customFormatFunction, nameof(customFormatFunction));
            Contract.Requires<ArgumentException>(!IsStandardFormatDefined(formatString));

            DefineStandardFormat(formatString, customFormatFunction, false);
        }

        /// <summary>
        /// Defines the standard format.
        /// </summary>
        /// <param name="formatString">The format string.</param>
        /// <param name="customFormatFunction">The custom format function.</param>
        /// <param name="override">if set to <c>true</c>, override the definition.</param>
        [ContractVerification(false)]
        [CAS("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString,
            [NotNull] Func<IFormatProvider, string> customFormatFunction, bool @override)
        {
            ContractUtils.RequiresNotNull(formatString, nameof(formatString));
            ContractUtils.RequiresNotNull(customFormatFunction, nameof(customFormatFunction));
            Contract.Requires<ArgumentException>(@override || !IsStandardFormatDefined(formatString));

            // Assigning through the indexer replaces an existing entry, which is how override
            // takes effect.
            lock (_serialize) _standardFormatDictionary[formatString] = customFormatFunction;
        }

        /// <summary>
        /// Defines the standard format.
        /// </summary>
        /// <param name="formatString">The format string.</param>
        /// <param name="customFormat">The custom format.</param>
        [CAS("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat)
        {
            ContractUtils.RequiresNotNull(formatString, nameof(formatString));
            ContractUtils.RequiresNotNull(customFormat, nameof(customFormat));

            DefineStandardFormat(formatString, customFormat, false);
        }

        /// <summary>
        /// Defines the standard format.
        /// </summary>
        /// <param name="formatString">The format string.</param>
        /// <param name="customFormat">The custom format.</param>
        /// <param name="override">if set to <c>true</c>, override the definition.</param>
        [CAS("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat, bool @override)
        {
            ContractUtils.RequiresNotNull(formatString, nameof(formatString));
            ContractUtils.RequiresNotNull(customFormat, nameof(customFormat));

            // The same fixed text is returned whatever provider is passed.
            DefineStandardFormat(formatString, (formatProvider) => customFormat, @override);
        }

        /// <summary>
        /// Formats the specified argument using the specified format and format provider.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="arg">The argument to be formatted.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>
        /// The string representation of the specified <see cref="TArg"/>, formatted as specified by the format
        /// and format provider.
        /// </returns>
        [NotNull]
        [CAS("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames", MessageId = "0#")]
        public virtual string Format([CanBeNull] string format, [NotNull] TArg arg, [CanBeNull] IFormatProvider formatProvider)
        {
            ContractUtils.RequiresNotNull(arg, nameof(arg));
            ContractUtils.EnsuresNotNullResult<string>();
            Contract.EndContractBlock();

            // The whole call runs under the lock, including user formatting functions, so one
            // formatter runs at most one of them at a time.
            lock (_serialize)
            {
                // The default applies only when format is null or empty. A non-empty format always
                // wins over the default.
                var localFormat = string.IsNullOrEmpty(format) && !string.IsNullOrEmpty(_defaultFormat)
                    ? _defaultFormat : format;

                // Both are empty, so there is nothing to format.
                if (string.IsNullOrEmpty(localFormat))
                    throw new FormatException(Resource1.CommonFormatter_Format_No_Format_No_Default);

                IEnumerable<IEnumerable<FormatElement>> parsedFormat;
                if (!_parseFormatCache.TryGetValue(localFormat, out parsedFormat))
                {
                    // The sections are cached as returned by the parser and are enumerated again
                    // on every later call.
                    parsedFormat = FormatParser.Parse(localFormat);
                    _parseFormatCache.Add(localFormat, parsedFormat);
                }

                // Only the first section is used, because the method returns during the first
                // iteration.
                foreach (var elements in parsedFormat)
                {
                    // A null section is reported with the same message as a missing format.
                    if (elements == null)
                        throw new FormatException(Resource1.CommonFormatter_Format_No_Format_No_Default);

                    // ReSharper disable once PossibleMultipleEnumeration
                    return Format(elements, arg, formatProvider);
                }
            }

            // Reached only when the parser yields no section at all.
            throw new InvalidOperationException("Internal error - no elements found.");
        }

        /// <summary>
        /// Determines whether custom specifier with specified name is defined in this instance.
        /// </summary>
        /// <param name="formatSpecifier">The format specifier.</param>
        /// <returns>
        /// <c>true</c> if the specified custom specifier exists; <c>false</c> otherwise.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public bool IsCustomSpecifierDefined([NotNull] string formatSpecifier)
        {
            ContractUtils.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));

            lock (_serialize)
            {
                var specifierElement = SpecifierElement.Parse(formatSpecifier);
                // Parse throws FormatException for a malformed specifier instead of returning
                // false. The lookup key is the specifier name without any parentheses.
                return _customSpecifierCollection.Contains(GetSpecifierName(specifierElement.Format));
            }
        }

        [NotNull]
        string ICustomFormatter.Format([CanBeNull] string format, [NotNull] object arg, [CanBeNull] IFormatProvider formatProvider)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // The cast throws InvalidCastException when arg is not a TArg. A null arg with a
            // value-type TArg throws NullReferenceException.
            return Format(format, (TArg) arg, formatProvider);
        }

        [NotNull]
        protected FormatParser FormatParser
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<FormatParser>();
                Contract.EndContractBlock();

                // Created on first use under the lock, so every caller shares one parser and its
                // registered specifiers.
                lock (_serialize) return _formatParser ?? (_formatParser = new FormatParser());
            }
        }


        [NotNull]
        private string Format([NotNull] IEnumerable<FormatElement> elements, [CanBeNull] TArg arg, [CanBeNull] IFormatProvider formatProvider)
        {
            ContractUtils.RequiresNotNull(elements, nameof(elements));
            ContractUtils.EnsuresNotNullResult<string>();
            Contract.EndContractBlock();

            var s = "";

            foreach (var element in elements)
            {
                // Null parts of an element count as empty text, so each branch can append without
                // null checks.
                var literal = element.Literal ?? "";
                var customSpecifier = element.CustomSpecifier ?? "";
                var parameter = element.Parameter ?? "";

                switch (element.ElementType)
                {
                    case FormatElementType.Literal:
                        s += literal;
                        break;
                    case FormatElementType.Parameter:
                        s += parameter;
                        break;
                    case FormatElementType.Specifier:
                        CustomSpecifierEntry customSpecifierEntry;
                        // A defined specifier always takes precedence over the built-in "b"/"B"
                        // handling.
                        if (_customSpecifierCollection.Contains(customSpecifier))
                        {
                            customSpecifierEntry = _customSpecifierCollection[customSpecifier];
                            s += customSpecifierEntry.FormattingFunction(arg, parameter, formatProvider);
                        }
                        else
                        {
                            // Undefined specifiers other than "b" and "B" add nothing to the
                            // result.
                            switch (customSpecifier)
                            {
                                case "b":
                                case "B":
                                    // Convert.ToString honours the provider; for example, 1.5 with
                                    // a German culture gives "1,5".
                                    s += Convert.ToString(arg, formatProvider); // Base implementation
                                    break;
                            }
                        }
                        break;
                    case FormatElementType.Format:
                        Func<IFormatProvider, string> standardFormat;
                        // The lookup uses the element's literal as the key, compared ordinally.
                        if (!_standardFormatDictionary.TryGetValue(literal, out standardFormat))
                        {
                            s += literal; // Unmapped, just pass the literal.
                        }
                        else
                        {
                            s += standardFormat(formatProvider);
                        }
                        break;
                    case FormatElementType.Condition:
                        // An unrecognised condition specifier leaves the condition true, so the
                        // parameter text is chosen.
                        var condition = true; // Base implementation

                        switch (customSpecifier)
                        {
                            case "":
                                condition = ((object) arg != null);
                                break;
                            // "n" and "q" unbox the argument as bool. For any other TArg this
                            // throws InvalidCastException.
                            case "n":
                            case "N":
                                condition = ((bool) (object) arg);
                                break;
                            case "q":
                            case "Q":
                                condition = !((bool) (object) arg);
                                break;
                            case "z":
                            case "Z":
                                condition = ((object) arg == null);
                                break;
                        }

                        // True appends the parameter and false the literal. For example, "n" with
                        // arg false appends the literal.
                        s += (condition ? parameter : literal);
                        break;
                    default:
                        throw new InvalidOperationException("Internal error - unrecognized format element type.");
                }
            }

            return s;
        }


        // ReSharper disable once UnusedParameter.Local UnusedMember.Local
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_customSpecifierCollection != null);
            Contract.Invariant(_defaultFormat != null);
            Contract.Invariant(_parseFormatCache != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_standardFormatDictionary != null);
        }
    }
}
