using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// A simple object formatter.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public class CommonFormatter<TArg> : ICustomFormatter
    {
        /// <summary>
        /// The collection of specifiers.
        /// </summary>
        [NotNull]
        private readonly CustomSpecifierCollection _customSpecifierCollection =
            new CustomSpecifierCollection();

        /// <summary>
        /// Backing variable for DefaultFormat.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultFormat = "";

        /// <summary>
        /// The format parser, created on demand.
        /// </summary>
        [CanBeNull]
        private FormatParser _formatParser;

        /// <summary>
        /// A cache of parsed formats.
        /// The key is the format string.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<string, IEnumerable<IEnumerable<FormatElement>>> _parseFormatCache =
            new Dictionary<string, IEnumerable<IEnumerable<FormatElement>>>();

        /// <summary>
        /// Protects the cache object from concurrent thread access.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Holds parsing definitions for standard format definitions.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<string, Func<IFormatProvider, string>> _standardFormatDictionary =
            new Dictionary<string, Func<IFormatProvider, string>>();

        /// <summary>
        /// A specialized collection of custom specifiers, in order of definition.
        /// </summary>
        private class CustomSpecifierCollection :
            KeyedCollection<string, CustomSpecifierEntry>
        {
            /// <summary>
            /// The key is the parsed specifier's text, so two specifiers that parse to the same
            /// text count as duplicates.
            /// </summary>
            [NotNull]
            protected override string GetKeyForItem(CustomSpecifierEntry item)
            {
                // A null ToString becomes the empty string, because KeyedCollection does not
                // accept null keys.
                return item.SpecifierElement.ToString() ?? "";
            }
        }

        /// <summary>
        /// Holds the information about a custom specifier.
        /// </summary>
        private readonly struct CustomSpecifierEntry
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="CustomSpecifierEntry"/> structure.
            /// </summary>
            public CustomSpecifierEntry(
                [NotNull] SpecifierElement specifierElement, [NotNull] Func<TArg, int?, string, IFormatProvider, string> formattingFunction)
            {
                // The wrapped function always takes the cardinal and the parameter, so every
                // overload of DefineCustomSpecifier can share one calling shape.
                SpecifierElement = specifierElement;
                FormattingFunction = formattingFunction;
            }

            /// <summary>
            /// The specifier definition.
            /// </summary>
            [NotNull]
            public SpecifierElement SpecifierElement { get; }

            /// <summary>
            /// The formatting function.
            /// </summary>
            [NotNull]
            public Func<TArg, int?, string, IFormatProvider, string> FormattingFunction { get; }

            /// <summary>
            /// The text matches the collection key, which makes entries easy to identify in the
            /// debugger.
            /// </summary>
            [MustUseReturnValue]
            public override string ToString()
            {
                return SpecifierElement.ToString() ?? "";
            }
        }

        /// <summary>
        /// Gets or sets the default format, which is used when formatting and the format is not specified.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string DefaultFormat
        {
            get { return _defaultFormat; }
            set
            {
                // Null is rejected here; the empty string is accepted, but Format then throws when
                // it has no format to fall back on.
                Always.RequiresNotNull(value, nameof(value));

                _defaultFormat = value;
            }
        }

        /// <summary>
        /// Defines a custom specifier.
        /// It can be an override of an existing standard or a custom specifier.
        /// </summary>
        /// <exception cref="ArgumentLookupException">Specifier has been already defined.</exception>
        public void DefineCustomSpecifier([NotNull] string formatSpecifier, [NotNull] Func<TArg, IFormatProvider,  string> formattingFunction)
        {
            Always.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            Always.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Always.Requires(!IsCustomSpecifierDefined(formatSpecifier), nameof(formatSpecifier));

            // Passing TArg as TDerived makes the cast in the shared overload a no-op.
            DefineCustomSpecifier<TArg>(formatSpecifier, formattingFunction);
        }

        /// <summary>
        /// Defines a custom specifier.
        /// It can be an override of an existing standard or a custom specifier.
        /// </summary>
        /// <exception cref="ArgumentLookupException">Specifier has been already defined.</exception>
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier, [NotNull] Func<TDerived, IFormatProvider, string> formattingFunction)
            where TDerived : TArg
        {
            Always.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            Always.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Always.Requires(!IsCustomSpecifierDefined(formatSpecifier), nameof(formatSpecifier));

            // The string is parsed before anything changes, so a specifier that fails to parse
            // leaves the collection as it was.
            SpecifierElement specifierElement = SpecifierElement.Parse(formatSpecifier);
            var entry = new CustomSpecifierEntry(specifierElement, (TArg arg, int? _, string _, IFormatProvider formatProvider) =>
            {
                // The argument is boxed to object and then cast to TDerived; an argument that is
                // not a TDerived throws InvalidCastException only when this runs during
                // formatting, not when the specifier is defined.
                return formattingFunction((TDerived)(object)arg, formatProvider);
            });
            // The cached parser and the parsed formats were built from the old set of specifiers,
            // so both are dropped after the add to keep them from hiding the new one.
            _customSpecifierCollection.AddNew(entry);
            lock (_serialize)
            {
                _formatParser = null;
                _parseFormatCache.Clear();
            }
        }

        /// <summary>
        /// Defines a custom specifier.
        /// It can be an override of an existing standard or a custom specifier.
        /// </summary>
        /// <exception cref="ArgumentLookupException">Specifier has been already defined.</exception>
        public void DefineCustomSpecifier([NotNull] string formatSpecifier, [NotNull] Func<TArg, string, IFormatProvider, string> formattingFunction)
        {
            Always.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            Always.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Always.Requires(!IsCustomSpecifierDefined(formatSpecifier), nameof(formatSpecifier));

            // Passing TArg as TDerived makes the cast in the shared overload a no-op.
            DefineCustomSpecifier<TArg>(formatSpecifier, formattingFunction);
        }

        /// <summary>
        /// Defines a custom specifier.
        /// It can be an override of an existing standard or a custom specifier.
        /// </summary>
        /// <exception cref="ArgumentLookupException">Specifier has been already defined.</exception>
        public void DefineCustomSpecifier<TDerived>([NotNull] string formatSpecifier, [NotNull] Func<TDerived, string, IFormatProvider, string> formattingFunction)
            where TDerived : TArg
        {
            Always.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));
            Always.RequiresNotNull(formattingFunction, nameof(formattingFunction));
            Always.Requires(!IsCustomSpecifierDefined(formatSpecifier), nameof(formatSpecifier));

            SpecifierElement specifierElement = SpecifierElement.Parse(formatSpecifier);
            var entry = new CustomSpecifierEntry(specifierElement, (TArg arg, int? _, string parameter, IFormatProvider formatProvider) =>
            {
                // The parameter parsed from the format element is passed through, while the
                // cardinal is ignored.
                return formattingFunction((TDerived)(object)arg, parameter, formatProvider);
            });
            _customSpecifierCollection.AddNew(entry);
            // Any parser or cached parse built before this definition would not recognise the new
            // specifier, so both are cleared.
            lock (_serialize)
            {
                _formatParser = null;
                _parseFormatCache.Clear();
            }
        }

        /// <summary>
        /// Defines a new standard format as a custom function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "#ValidatedImplicitly")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] Func<IFormatProvider, string> customFormatFunction)
        {
            Always.RequiresNotNull(formatString, nameof(formatString));
            Always.RequiresNotNull(customFormatFunction, nameof(customFormatFunction));
            Always.Requires(!IsStandardFormatDefined(formatString), nameof(formatString));

            DefineStandardFormat(formatString, customFormatFunction, false);
        }

        /// <summary>
        /// Defines a new standard format as a custom function.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "#ValidatedImplicitly")]
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] Func<IFormatProvider, string> customFormatFunction, bool @override)
        {
            Always.RequiresNotNull(formatString, nameof(formatString));
            Always.RequiresNotNull(customFormatFunction, nameof(customFormatFunction));
            // Redefining an existing name is allowed only when override is true; without it the
            // duplicate check makes the call fail.
            Always.Requires(@override || !IsStandardFormatDefined(formatString), nameof(formatString));

            if (@override)
            {
                // Standard formats are looked up again on every call, before the cache is
                // consulted, so replacing one here needs no clearing of the parse cache.
                _standardFormatDictionary.ReplaceExisting(formatString, customFormatFunction);
            }
            else
            {
                _standardFormatDictionary.AddNew(formatString, customFormatFunction);
            }
        }

        /// <summary>
        /// Defines a new standard format as a literal fragment.
        /// </summary>
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat)
        {
            Always.RequiresNotNull(formatString, nameof(formatString));
            Always.RequiresNotNull(customFormat, nameof(customFormat));

            DefineStandardFormat(formatString, customFormat, false);
        }

        /// <summary>
        /// Defines a new standard format as a literal fragment.
        /// </summary>
        public void DefineStandardFormat([NotNull] string formatString, [NotNull] string customFormat, bool @override)
        {
            Always.RequiresNotNull(formatString, nameof(formatString));
            Always.RequiresNotNull(customFormat, nameof(customFormat));

            // The constant string is wrapped in a function that ignores the provider, so both
            // kinds of definition share one dictionary.
            DefineStandardFormat(formatString, _ => customFormat, @override);
        }

        /// <summary>
        /// Formats the specified argument using the specified format.
        /// </summary>
        [NotNull]
        public virtual string Format([CanBeNull] string format, [NotNull] TArg arg,  [CanBeNull] IFormatProvider formatProvider)
        {
            // A null argument fails here, so the private Format overload only ever receives
            // non-null arguments from this path.
            Always.RequiresNotNull(arg, nameof(arg));

            // Use default format if not specified.
            if (string.IsNullOrEmpty(format))
            {
                format = DefaultFormat;
                // If the default format is also empty, there is nothing to format with, so the
                // call throws instead of producing empty text.
                if (string.IsNullOrEmpty(format))
                {
                    throw new ArgumentException(
                        Resource1.CommonFormatter_Format_No_Format_No_Default, nameof(format)).
                        SetErrorId("BriviNex.{7F0FF794}");
                }
            }

            // Each section is a separate alternative within the format; SelectSection picks which
            // one applies to the argument.
            IEnumerable<FormatElement>[] sections = ParseFormat(format, formatProvider).ToArray();
            int sectionCount = sections.Length;
            // With only one section, SelectSection is skipped, so an override of it is called only
            // when there are two or more sections.
            int sectionIndex = (sectionCount == 1) ? 0 : SelectSection(sectionCount, arg);
            // An override that returns an index outside 0 to count-1 throws
            // IndexOutOfRangeException here.
            IEnumerable<FormatElement> section = sections[sectionIndex];
            // Now proceed with formatting.
            return Format(section, arg, formatProvider);
        }

        /// <summary>
        /// Returns information whether the specifier is already defined/overridden.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        public bool IsCustomSpecifierDefined([NotNull] string formatSpecifier)
        {
            Always.RequiresNotNull(formatSpecifier, nameof(formatSpecifier));

            lock (_serialize)
            {
                // The lookup is by key, which is the text of the parsed specifier, so a spelling
                // that parses to the same text counts as already defined.
                return _customSpecifierCollection.Contains(formatSpecifier);
            }
        }

        /// <summary>
        /// Returns information whether the format specifier is already defined/overridden.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        public bool IsStandardFormatDefined([NotNull] string formatString)
        {
            Always.RequiresNotNull(formatString, nameof(formatString));

            return _standardFormatDictionary.ContainsKeyWithCheck(formatString);
        }

        #region 'ICustomFormatter' Interface

        /// <summary>
        /// See <see cref="ICustomFormatter.Format(string, object, IFormatProvider)"/>.
        /// </summary>
        [NotNull]
        string ICustomFormatter.Format([CanBeNull] string format, [NotNull] object arg, [CanBeNull] IFormatProvider formatProvider)
        {
            Always.RequiresNotNull(arg, nameof(arg));

            // An argument that is not a TArg throws InvalidCastException here.
            return Format(format, (TArg)arg, formatProvider);
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Returns the format parser.
        /// </summary>
        [NotNull]
        protected FormatParser FormatParser
        {
            get
            {
                lock (_serialize)
                {
                    // The parser is built lazily under the lock and is reset to null whenever a
                    // specifier is defined, so it always reflects the current specifiers.
                    if (_formatParser == null)
                    {
                        _formatParser = new FormatParser(_customSpecifierCollection.Select(entry => entry.SpecifierElement));
                    }
                    return _formatParser;
                }
            }
        }

        /// <summary>
        /// Selects the section to be used for formatting.
        /// </summary>
        protected virtual int SelectSection(int count, [NotNull] TArg arg)
        {
            // The base class always chooses the first section; overrides can use the argument to
            // choose a different one.
            Always.Requires<ArgumentOutOfRangeException>(count >= 1, nameof(count));
            Always.RequiresNotNull(arg, nameof(arg));

            return 0; // Default index
        }

        #endregion

        #region Private Functions

        #region Formatting

        /// <summary>
        /// Formats the specified argument using the specified parsed format.
        /// </summary>
        [NotNull]
        private string Format([NotNull] IEnumerable<FormatElement> elements, [CanBeNull] TArg arg,  [CanBeNull] IFormatProvider formatProvider)
        {
            var stringBuilder = new StringBuilder();
            foreach (FormatElement element in elements)
            {
                switch (element.ElementType)
                {
                    case FormatElementType.Literal:
                        // Simply append the literal string.
                        stringBuilder.Append(element.Literal);
                        break;

                    // The specifier has to exist in the collection, or the indexer throws
                    // KeyNotFoundException; the parser builds its elements from these same
                    // entries.
                    case FormatElementType.CustomFormat:
                        // Append the formatted element.
                        string specifier = element.CustomSpecifier!;
                        CustomSpecifierEntry entry = _customSpecifierCollection[specifier];
                        string? str = entry.FormattingFunction(arg!, element.Cardinal, element.Parameter, formatProvider);
                        // A formatting function that returns null adds nothing to the output
                        // instead of failing.
                        if (str != null)
                        {
                            stringBuilder.Append(str);
                        }
                        break;

                    default:
                        throw new ArgumentException(
                            "Invalid format element in common formatter.",
                            nameof(elements)).
                            SetErrorId("BriviNex.{3C415385}");
                }
            }
            return stringBuilder.ToString();
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Parses the specified format and returns a collection of queue elements.
        /// </summary>
        /// <exception cref="FormatException">Invalid format string.</exception>
        [NotNull]
        private IEnumerable<IEnumerable<FormatElement>> ParseFormat([NotNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // May it be a reference to a standard format?
            if (_standardFormatDictionary.TryGetValue(format, out var formattingFunction))
            {
                // A standard format name is turned into its text before the cache lookup, so the
                // cache stores parsed results by that text, not by the name; functions that depend
                // on the provider therefore get separate cache entries.
                format = formattingFunction(formatProvider);
            }

            // Look up the parsed format, or parse it and add it to the cache.
            IEnumerable<IEnumerable<FormatElement>> value;
            // Enter critical section.
            lock (_serialize)
            {
                // Does the value already exist in the parse format cache?
                if (! _parseFormatCache.TryGetValue(format, out value))
                {
                    // No, so parse the format.
                    value = FormatParser.Parse(format);
                    // Construct a cache entry.
                    _parseFormatCache.AddNew(format, value);
                }
            }
            // Exit critical section.

            return value;
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
