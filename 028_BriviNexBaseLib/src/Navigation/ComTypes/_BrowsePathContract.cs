/*
 * Code Contracts contract class for _BrowsePath: its bodies only state preconditions and
 * postconditions that the contract tools attach to implementations of the interface, and the
 * default return values exist only so the methods compile. Members left abstract carry no
 * contract. Object-typed path arguments must be non-null, parent depths must be zero or more, and
 * Clone, BrowseNames, CommonPrefix and RelativeTo promise non-null results.
 */
namespace BriviNex.BaseLib.Navigation.ComTypes
{
    #region Using Directives

    using System;
    using System.Diagnostics.Contracts;

    using Collections.Specialized;
    using Diagnostics.Contracts;

    #endregion

    [ContractClassFor(typeof(_BrowsePath))]
    internal abstract class _BrowsePathContract : _BrowsePath
    {
        #region Contract section for BriviNex.BaseLib.Navigation.ComTypes._BrowsePath

        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public StringCollection BrowseNames
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<System.Collections.Generic.IEnumerable<string>>();

                return default(StringCollection);
            }
        }

        public abstract bool IsEmpty { get; }

        public abstract int Length { get; }

        public abstract string PathString { set; }

        public abstract void AppendBrowseName(string browseName);

        public void AppendRelative(string more, int maximumParentDepth)
        {
            // Zero is allowed, and a negative depth fails with ArgumentOutOfRangeException.
            // RelativeTo and TryAppendRelative carry the same rule.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
        }

        public abstract void Combine(string more);

        public StringCollection CommonPrefix(object path2)
        {
            // Both the argument and the returned collection are covered, so even a path sharing no
            // prefix must get back a collection rather than null.
            ContractUtils.RequiresNotNull(path2, "path2");
            ContractUtils.EnsuresNotNullResult<System.Collections.Generic.IEnumerable<string>>();

            return default(StringCollection);
        }

        public int CommonPrefixLength(object path2)
        {
            // Only the argument is constrained here; the returned length has no stated range.
            ContractUtils.RequiresNotNull(path2, "path2");

            return default(int);
        }

        public bool IsPrefix(object prefix)
        {
            ContractUtils.RequiresNotNull(prefix, "prefix");

            return default(bool);
        }

        public string RelativeTo(object toPath, int maximumParentDepth)
        {
            ContractUtils.RequiresNotNull(toPath, "toPath");
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        public StringParsingError TryAppendRelative(string more, int maximumParentDepth)
        {
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, "maximumParentDepth");

            return default(StringParsingError);
        }

        public StringParsingError TryAssign(string absolute)
        {
            Contract.Ensures(!Contract.Result<StringParsingError>().IsError || this == Contract.OldValue(this));

            return default(StringParsingError);
        }

        public StringParsingError TryCombine(string more)
        {
            Contract.Ensures(!Contract.Result<StringParsingError>().IsError || this == Contract.OldValue(this));

            return default(StringParsingError);
        }

        /// <summary>
        /// Explicit implementation of the interface's own GetType member, forwarded to
        /// Object.GetType so that the contract class still satisfies _BrowsePath.
        /// </summary>
        Type _BrowsePath.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
