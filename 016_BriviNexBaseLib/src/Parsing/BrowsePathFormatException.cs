/*
 * Reports a browse path parsing failure as a FormatException that carries the parser's error
 * object in FormatError. The object invariant requires FormatError to be non-null. Binary
 * serialization writes FormatError next to the standard exception state. COM clients use the
 * explicit _BrowsePathFormatException members, which show the same exception as a display string,
 * a concrete StringParsingError and a wrapped Data dictionary.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;

namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Indicates an error in the string form of the browse path.
    /// </summary>
    [Description("Indicates an error in the string form of the browse path.")]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathFormatExceptionInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Serializable]
    [Guid("F8C787C4-8404-40CA-9923-7F1FB1F54DE0")]
    [ComDefaultInterface(typeof(_BrowsePathFormatException))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class BrowsePathFormatException : FormatException, _BrowsePathFormatException
    {
        #region Public Properties

        /// <summary>
        /// The error cause.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The error cause.")]
        public IStringParsingError FormatError { get; private set; }

        /// <summary>
        /// Sets the <see cref="SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">
        /// The object to access the contents of a serialized stream.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination of the otherwise inaccessible stream.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The null check on info is stated twice: once as a code contract and once as a
            // runtime helper call that is given the parameter name.
            Contract.Requires(info != null);
            NoContract.RequiresNotNull(info, "info");
            // The base call writes the standard exception state, such as message and inner
            // exception. Without it, only the parse error would be stored.
            base.GetObjectData(info, context);
            // The error is stored under the key "FormatError", so any code that restores it from a
            // SerializationInfo must read that same name.
            info.AddValue("FormatError", FormatError);
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Verifies the consistency of the internal state of the object.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // Because FormatError may never be null, the COM FormatError getter below can promise
            // a non-null result without checking.
            Contract.Invariant(FormatError != null);
        }

        #endregion

        #region Explicit Interface Implementations

        #region _BrowsePathFormatException Members

        /// <summary>
        /// COM clients get a display text instead of calling ToString directly.
        /// </summary>
        string _BrowsePathFormatException.DisplayString
        {
            // Exception.ToString gives the type name, the message, any inner exception and the
            // stack trace, so this text is longer than Message.
            get { return ToString(); }
        }

        /// <summary>
        /// Exposes the same error as the public FormatError property, but typed as the concrete
        /// class for COM.
        /// </summary>
        StringParsingError _BrowsePathFormatException.FormatError
        {
            // The cast works only when the stored error is a StringParsingError or derives from
            // one. Any other IStringParsingError implementation raises InvalidCastException here.
            get { Contract.Ensures(Contract.Result<StringParsingError>() != null); var result = (StringParsingError) FormatError; return result; }
        }

        // COM clients see the exception's own Data dictionary through a wrapper.
        BriviNex.BaseLib.Collections.ComTypes._Dictionary _BrowsePathFormatException.Data =>
            new BriviNex.BaseLib.Collections.Internal.DictionaryWrapper(Data);

        #endregion

        #endregion
    }
}
