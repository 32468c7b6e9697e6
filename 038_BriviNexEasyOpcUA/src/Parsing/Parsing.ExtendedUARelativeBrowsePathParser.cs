/*
 * Holds the two sub-parsers a relative browse path parser works with, one for qualified names and
 * one for node IDs. Both are checked for null when set and are required to stay non-null by the
 * object invariant. The parameterless constructor fills them with the Standard parser of each
 * kind. A character counts as part of a name unless it is one of the reserved delimiter
 * characters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Contract = System.Diagnostics.Contracts.Contract;
using Contracts = System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Parsing
{
    [Serializable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class ExtendedUARelativeBrowsePathParser : IUARelativeBrowsePathParser
    {
        /// <summary>
        /// Chains to the two-argument constructor with the Standard qualified-name and node ID
        /// parsers.
        /// </summary>
        public ExtendedUARelativeBrowsePathParser()
            : this(UAQualifiedNameParser.Standard, UANodeIdParser.Standard)
        {
        }

        public ExtendedUARelativeBrowsePathParser([NotNull] IUAQualifiedNameParser qualifiedNameParser,
            [NotNull] IUANodeIdParser nodeIdParser)
        {
            // Both arguments are checked before either property is assigned, so the properties
            // never hold null, as ObjectInvariant requires.
            ContractUtils.RequiresNotNull(qualifiedNameParser, "qualifiedNameParser");
            ContractUtils.RequiresNotNull(nodeIdParser, "nodeIdParser");

            QualifiedNameParser = qualifiedNameParser;
            NodeIdParser = nodeIdParser;
        }

        [NotNull]
        public static ExtendedUARelativeBrowsePathParser Standard
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ExtendedUARelativeBrowsePathParser>();
                return default(ExtendedUARelativeBrowsePathParser);
            }
        }

        private static bool IsNameChar(char ch)
        {
            // IsValidStringCharacter accepts every character, so this result is just the negation
            // of IsReservedChar; for example 'a' gives true and '/' gives false.
            return IsValidStringCharacter(ch) && !IsReservedChar(ch);
        }

        private static bool IsReservedChar(char ch)
        {
            // IndexOf returns -1 for a character that is not in the set. For example '#' is found
            // at index 5, so it counts as reserved, while 'x' gives -1 and does not.
            return @"/.<>:#!&".IndexOf(ch) >= 0;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "ch")]
        private static bool IsValidStringCharacter(char ch)
        {
            // Returns true for any input, so no character is rejected on these grounds.
            return true;
        }

        [NotNull]
        public IUANodeIdParser NodeIdParser { get; private set; }

        [NotNull]
        public IUAQualifiedNameParser QualifiedNameParser { get; private set; }

        [Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(NodeIdParser != null);
            Contract.Invariant(QualifiedNameParser != null);
        }
    }
}
