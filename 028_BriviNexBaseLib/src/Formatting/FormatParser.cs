using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using CAS = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Parser for an extented format string that optionally supports specifiers and parameters, plus
    /// alternative format strings separated by a section separator.
    /// </summary>
    /// <remarks>
    /// <para>
    /// An extended format string consists of any number of simple elements, plus any number of format specifiers
    /// and parameters. The simple elements in the string are copied to the result string unmodified. Upon evaluation,
    /// specifiers and parameters get replaced by the result of their evaluation.
    /// </para>
    /// <para>
    /// This format string is modelled after the numeric format string, but it is more general, since there is no
    /// predefined set of format specifiers. Rather, the format specifiers are defined by type
    /// <see cref="CommonFormatter&lt;TArg&gt;"/> that uses this parser.
    /// </para>
    /// <para>
    /// A format specifier is a non-empty word inside <c>{}</c> brackets. A format SectionSeparator
    /// followed by a word, similar to the format specifier, is the third type of a format element. The semantics
    /// of these two elements are purely defined by the class derived from <see cref="CommonFormatter&lt;TArg&gt;"/>.
    /// A parameter is like a format specifier where the SectionSeparator is dropped and in turn, the brackets
    /// may contain a parameter text. Parameters and format specifiers are case-sensitive, use invariant culture
    /// and must start with a letter or an underscore. Format specifiers and parameters may appear in any order
    /// and multiple times.
    /// </para>
    /// <para>
    /// To include the brackets, colon and percent characters as literals in the string itself, escape the character
    /// by prefixing it with <c>\</c>, i.e. use <c>\{</c>, <c>\}</c>, <c>\:</c>, <c>\%</c>.
    /// </para>
    /// <para>
    /// The format string may contain alternative formats, separated by the SectionSeparator character. This is
    /// a convention inherited from the numeric conversion; normally the alternative format is used when the expected
    /// numeric value is non-negative while the first format string is used for negative values. If there is no-section
    /// separator character in the string, the whole string is a single format string (format section).
    /// </para>
    /// <para>
    /// Text in the format string may also contain a number of so-called 'standard formats' in the form <c>%%X%%</c>. These are
    /// defined as 'anywhere' elements and have no side-effect for the parser.
    /// </para>
    /// </remarks>
    [CAS("BriviNex.Debugger", "CX5401:SoleCollectionRootHidden")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public partial class FormatParser
    {
        [CAS("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public FormatParser()
        {
            // Common specifiers are registered before any added by callers. Among specifiers of
            // equal length, the earlier registration wins in StartSpecifier.
            RegisterCommonFormats();
        }


        [NotNull]
        public ReadOnlyCollection<SpecifierElement> SpecifierElements
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ReadOnlyCollection<SpecifierElement>>();
                // The wrapper is over the live collection, so it also shows specifiers added after
                // it was taken.
                return new ReadOnlyCollection<SpecifierElement>(_specifierElements);
            }
        }

        public void AddSpecifier([NotNull] string specifier)
        {
            ContractUtils.RequiresNotNull(specifier, nameof(specifier));

            AddSpecifierElement(SpecifierElement.Parse(specifier));
        }

        public void AddSpecifierElement([NotNull] SpecifierElement specifierElement)
        {
            ContractUtils.RequiresNotNull(specifierElement, nameof(specifierElement));

            // Duplicates are not rejected. An identical later entry never matches, because the
            // earlier one is found first.
            _specifierElements.Add(specifierElement);

            // Order matters; we must add it at the end
            _specifierElementsLongestToShortest = null; // Will be re-created on next use.
        }

        [NotNull]
        [CAS("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<IEnumerable<FormatElement>> Parse([NotNull] string format)
        {
            ContractUtils.RequiresNotNull(format, nameof(format));
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<FormatElement>>>();

            return
                new FormatParserAlgorithm(this, format);
        }


        [NotNull]
        private IEnumerable<SpecifierElement> SpecifierElementsLongestToShortest
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<SpecifierElement>>();

                // Sorted once and cached until the next addition. OrderByDescending is stable, so
                // entries of equal length keep their registration order.
                return _specifierElementsLongestToShortest ??
                    (_specifierElementsLongestToShortest = SpecifierElements.Where(element => element != null)
                        .OrderByDescending(element => element.Format.Length).ToList());
            }
        }


        [CanBeNull]
        private SpecifierElement StartSpecifier([NotNull] string value)
        {
            ContractUtils.RequiresNotNull(value, nameof(value));

            // The longest matching prefix wins: with "{a" and "{ab" registered, "{abc" yields
            // "{ab". Matching is ordinal and case-sensitive, and null is returned when nothing
            // matches.
            return SpecifierElementsLongestToShortest
                .FirstOrDefault(se => value.StartsWith(se.Format, StringComparison.Ordinal));
        }


        // ReSharper disable once UnusedParameter.Local UnusedMember.Local
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_specifierElements != null);
        }

        /// <summary>
        /// Null means the sorted view must be rebuilt from _specifierElements.
        /// </summary>
        [CanBeNull]
        private List<SpecifierElement> _specifierElementsLongestToShortest;

        [NotNull]
        private readonly Collection<SpecifierElement> _specifierElements = new Collection<SpecifierElement>();
    }
}
