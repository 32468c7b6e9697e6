using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{
    #region _UABrowsePathParser Interface

    /// <summary>A parser for OPC-UA absolute and relative browse paths.</summary>
    internal interface _UABrowsePathParser
    {
        #region System.Object properties

        /// <summary>Gets the runtime type of the current instance.</summary>
        /// <returns>A Type object that represents the exact runtime type of the current instance.</returns>
        [Pure]
        new Type GetType();

        /// <summary>Gets a string that represents the current object.</summary>
        [NotNull]
        string DisplayString { get; }
        #endregion
        #region CodeContracts.BaseLib.UABrowsePathParser properties

        /// <summary>Gets or sets the base path for relative input paths. A null browse path if none given.</summary>
        /// <returns>An UABrowsePath object holding the base path.</returns>
        /// <value>An UABrowsePath object holding the base path.</value>
        [NotNull]
        UABrowsePath BasePath { get; set; }

        /// <summary>The namespace URI to be used with all elements that do not explicitly specify a namespace.</summary>
        /// <returns>A string holding the namespace URI.</returns>
        /// <value>A string holding the namespace URI.</value>
        [CanBeNull]
        string DefaultNamespaceUriString { get; set; }

        /// <summary>Gets or sets the parsing flags to be used.</summary>
        /// <returns>An UABrowsePathParsingFlags object holding the parsing flags.</returns>
        /// <value>An UABrowsePathParsingFlags object holding the parsing flags.</value>
        UABrowsePathParsingFlags ParsingFlags { get; set; }
        #endregion
        #region CodeContracts.BaseLib.UABrowsePathParser methods

        /// <summary>Determines whether a string contains an absolute browse path.</summary>
        /// <param name="value">The string value to be examined.</param>
        [Pure]
        bool IsAbsolute([NotNull] string value);

        /// <summary>Parses a string containing an absolute browse path, and returns a corresponding browse path object.</summary>
        /// <param name="value">The string value to be parsed.</param>
        [Pure]
        [NotNull]
        UABrowsePath Parse([NotNull] string value);

        /// <summary>
        /// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
        /// </summary>
        /// <param name="value">The string value to be parsed.</param>
        [Pure]
        [NotNull]
        UABrowsePathElementCollection ParseRelative([NotNull] string value);

        /// <summary>Attempts to parse a string containing an absolute browse path.</summary>
        /// <param name="value">The string value to be parsed.</param>
        /// <param name="browsePath">The browse path that results from successful parsing.</param>
        [CanBeNull]
        StringParsingError TryParse([NotNull] string value, out object browsePath);

        /// <summary>Attempts to parse a string containing a relative browse path.</summary>
        /// <param name="value">The string value to be parsed.</param>
        /// <param name="browsePathElementCollection">The browse path element collection that will be modified on successful parsing.</param>
        [Pure]
        [CanBeNull]
        StringParsingError TryParseRelative([NotNull] string value, [NotNull] object browsePathElementCollection);
        #endregion
    }
    #endregion
    #region Contracts
    #pragma warning disable 1591
    /// <summary/>
    [ContractClassFor(typeof(_UABrowsePathParser))]
    abstract partial class _UABrowsePathParserContract : _UABrowsePathParser
    {
        #region System.Object properties
        /// <summary>Gets the runtime type of the current instance.</summary>
        /// <returns>A Type object that represents the exact runtime type of the current instance.</returns>
        Type _UABrowsePathParser.GetType()
        {
            // Resolves to the public object.GetType rather than to this explicit member, so there
            // is no recursion.
            return GetType();
        }

        /// <summary>Gets a string that represents the current object.</summary>
        public abstract string DisplayString
        {
            // No contract is added for DisplayString here; the interface's NotNull annotation is
            // the only rule.
            get;
        }
        #endregion
        #region CodeContracts.BaseLib.UABrowsePathParser methods
        /// <summary>Gets or sets the base path for relative input paths. A null browse path if none given.</summary>
        /// <returns>An UABrowsePath object holding the base path.</returns>
        /// <value>An UABrowsePath object holding the base path.</value>
        public UABrowsePath BasePath
        {
            // The getter promises a non-null base path, which matches the parser's invariant that
            // _basePath is never null.
            get
            {
                // Callers may dereference BasePath without a null check.
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();

                // Placeholder return needed only to compile.
                return default(UABrowsePath);
            }
            // The setter states a precondition; assigning null breaks the contract.
            set
            {
                // Null is rejected here so the base path stays non-null for the later resolution
                // of relative paths.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        #endregion
        #region CodeContracts.BaseLib.UABrowsePathParser methods
        /// <summary>Parses a string containing an absolute browse path, and returns a corresponding browse path object.</summary>
        /// <param name="value">The string value to be parsed.</param>
        public UABrowsePath Parse(string value)
        {
            // Parse never returns null; a failed parse has to surface some other way than a null
            // result.
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();

            // Placeholder return; only the contract call above is meaningful.
            return default(UABrowsePath);
        }
        /// <summary>
        /// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
        /// </summary>
        /// <param name="value">The string value to be parsed.</param>
        public UABrowsePathElementCollection ParseRelative(string value)
        {
            // ParseRelative never returns null, even when the input holds no elements.
            ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();

            // Placeholder return required by the compiler.
            return default(UABrowsePathElementCollection);
        }

        /// <summary>Attempts to parse a string containing a relative browse path.</summary>
        /// <param name="value">The string value to be parsed.</param>
        /// <param name="browsePathElementCollection">The browse path element collection that will be modified on successful parsing.</param>
        public StringParsingError TryParseRelative(string value, object browsePathElementCollection)
        {
            // The collection is required because it is filled in on success; the parameter is
            // typed object so COM clients can pass it.
            ContractUtils.RequiresNotNull(browsePathElementCollection, "browsePathElementCollection");

            // A null result means success; a non-null StringParsingError describes the failure.
            return default(StringParsingError);
        }
        #endregion
    }
    #pragma warning restore 1591
    #endregion
}
