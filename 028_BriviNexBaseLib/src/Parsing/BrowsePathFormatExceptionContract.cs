/*
 * Declares the Code Contracts conditions for the _BrowsePathFormatException interface.
 * ContractClassFor links this abstract class to the interface, so the conditions in its member
 * bodies apply to every implementer. Members left abstract add no condition.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;


namespace BriviNex.BaseLib.Parsing
{
    #region Internal Class BrowsePathFormatExceptionContract

    /// <summary>
    /// Contract for the <see cref="_BrowsePathFormatException"/>.
    /// </summary>
    [ComVisible(false)]
    [ContractClassFor(typeof(_BrowsePathFormatException))]
    internal abstract class BrowsePathFormatExceptionContract : _BrowsePathFormatException
    {
        #region _BrowsePathFormatException Members

        public abstract String DisplayString { get; }

        public abstract string Message { get; }

        public abstract string StackTrace { get; }

        public abstract String HelpLink { get; set; }

        public abstract String Source { get; set; }

        public abstract Exception InnerException { get; }

        public abstract MethodBase TargetSite { get; }

        /// <summary>
        /// Every implementation must return a non-null StringParsingError.
        /// BrowsePathFormatException meets this by casting its FormatError property, which its
        /// invariant keeps non-null.
        /// </summary>
        public StringParsingError FormatError
        {
            get
            {
                #region Contracts

                ContractUtils.EnsuresNotNullResult<StringParsingError>();

                return default(StringParsingError);

                #endregion
            }
        }

        public abstract Exception GetBaseException();

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        /// <summary>
        /// The explicit implementation forwards to Object.GetType, so the interface member is
        /// satisfied without adding a condition.
        /// </summary>
        Type _BrowsePathFormatException.GetType() { return GetType(); }

        #endregion _BrowsePathFormatException Members

    }
    #endregion Internal Class BrowsePathFormatExceptionContract
}
