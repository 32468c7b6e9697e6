/*
 * Declares the Code Contracts conditions for the _BrowsePathParser interface; ContractClassFor
 * links this abstract class so that the conditions in its bodies bind every implementer. Parse and
 * ParseRelative promise non-null results, the MaximumParentDepth setter rejects negative values,
 * and TryParseRelative requires a target collection. Members left abstract carry no condition.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;


namespace BriviNex.BaseLib.Parsing
{
    #region Internal Class BrowsePathParserContract

    /// <summary>
    /// Contract for the <see cref="_BrowsePathParser"/>.
    /// </summary>
    [ComVisible(false)]
    [ContractClassFor(typeof (_BrowsePathParser))]
    internal abstract class BrowsePathParserContract : _BrowsePathParser
    {
        #region _BrowsePathParser Members

        public abstract String DisplayString { get; }

        #region Public Properties

        public abstract BrowsePath BasePath { get; set; }

        /// <summary>
        /// Only a setter is declared here, so the contract limits what may be written; reads carry
        /// no condition.
        /// </summary>
        public int MaximumParentDepth
        {
            set
            {
                #region Contracts

                // A negative depth raises ArgumentOutOfRangeException, while zero is accepted.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);

                #endregion
            }
        }

        public abstract String DefaultNamespaceUriString { get; set; }

        #endregion Public Properties

        public BrowsePath Parse(string value)
        {
            #region Contracts

            ContractUtils.EnsuresNotNullResult<BrowsePath>();

            return default(BrowsePath);

            #endregion
        }

        public StringCollection ParseRelative(string value)
        {
            #region Contracts

            ContractUtils.EnsuresNotNullResult<StringCollection>();

            return default(StringCollection);

            #endregion
        }

        public abstract StringParsingError TryParse(string value, out object browsePath);

        /// <summary>
        /// Unlike TryParse, which hands its result back through an out parameter, this method
        /// receives the collection to fill, so the collection must exist before the call and a null
        /// one is rejected here.
        /// </summary>
        public StringParsingError TryParseRelative(string value, object stringCollection)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(stringCollection, "stringCollection");

            return default(StringParsingError);

            #endregion
        }

        Type _BrowsePathParser.GetType() { return GetType(); }

        #endregion _BrowsePathParser Members
    }
    #endregion Internal Class BrowsePathParserContract
}
