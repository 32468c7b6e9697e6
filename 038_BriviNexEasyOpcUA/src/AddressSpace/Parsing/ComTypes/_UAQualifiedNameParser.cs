/*
 * Contract class for the _UAQualifiedNameParser interface. Clone and Parse each call ContractUtils
 * to state that their result is not null, and every other member stays abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    /// <summary>
    /// Contract validation class for <see cref="_UAQualifiedNameParser"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAQualifiedNameParser))]
    // ReSharper disable once InconsistentNaming
    internal abstract class _UAQualifiedNameParserContract : _UAQualifiedNameParser
    {
        public abstract string DisplayString
        {
            get;
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DefaultNamespaceUriString
        {
            get;
            set;
        }

        public UAQualifiedName Parse(string expandedText)
        {
            ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
            return default(UAQualifiedName);
        }

        /// <summary>
        /// Left abstract, so neither the returned error nor the out value gets a condition from
        /// this class.
        /// </summary>
        public abstract _StringParsingError TryParse(string s, out object qualifiedName);

        /// <summary>
        /// Calls Object.GetType, not this explicit member, so it does not recurse.
        /// </summary>
        Type _UAQualifiedNameParser.GetType()
        {
            return GetType();
        }
    }
}
