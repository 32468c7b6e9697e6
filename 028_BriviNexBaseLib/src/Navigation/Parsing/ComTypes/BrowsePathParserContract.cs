/*
 * Declares the Code Contracts conditions of the _BrowsePathParser interface, tied to it by
 * ContractClassFor. MaximumParentDepth may only be set to zero or more, Parse and ParseRelative
 * must return non-null results, and TryParseRelative needs a non-null collection; the abstract
 * members add no conditions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes
{

[ContractClassFor(typeof(_BrowsePathParser))]
abstract class BrowsePathParserContract : _BrowsePathParser
{
    #region Public properties
    public abstract BrowsePath BasePath
    {
        get;
        set;
    }

    public int MaximumParentDepth
    {
        get { return default(int); }
        set
        {
            // A negative depth is refused with ArgumentOutOfRangeException, matching the check in
            // the parser's constructor and its invariant.
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
        }
    }

    public abstract string DefaultNamespaceUriString
    {
        get;
        set;
    }

    public abstract string DisplayString
    {
        get;
    }

    #endregion

    #region Public methods

    public BrowsePath Parse(string value)
    {
        ContractUtils.EnsuresNotNullResult<BrowsePath>();
        return default(BrowsePath);
    }

    public StringCollection ParseRelative(string value)
    {
        ContractUtils.EnsuresNotNullResult<StringCollection>();
        return default(StringCollection);
    }

    public abstract StringParsingError TryParse(string value, out object browsePath);

    /// <summary>
    /// Only the collection is checked, not value, so BrowsePathParser passes an empty string in
    /// place of null.
    /// </summary>
    public StringParsingError TryParseRelative(string value, object stringCollection)
    {
        ContractUtils.RequiresNotNull(stringCollection, "stringCollection");

        return default(StringParsingError);
    }

    #endregion

    #region _BrowsePathParser Members

    Type _BrowsePathParser.GetType()
    {
        return GetType();
    }

    #endregion
}
}
