using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Navigation.Parsing
{

/// <summary>
/// Indicates an error in the string form of the browse path.
/// </summary>
// ReSharper disable MemberCanBePrivate.Global
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_BrowsePathFormatException))]
[ComVisible(true)]
[Description("Indicates an error in the string form of the browse path.")]
[Designable]
[Guid("F8C787C4-8404-40CA-9923-7F1FB1F54DE0")]
[Instances("BriviNex.BaseLibFactory.Parsing.BrowsePathFormatExceptionInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class BrowsePathFormatException : FormatException, _BrowsePathFormatException
{
    #region Construction

    /// <summary>
    ///  Initializes a new instance of the <see cref="BrowsePathFormatException"/> class with a specified parsing error and the string with the problem.
    /// </summary>
    /// <param name="formatError">Object that describes the error.</param>
    /// <param name="s">The string representation with the problem. Sets the <see cref="_FormatException.ValueString"/> property.</param>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public BrowsePathFormatException([NotNull] IStringParsingError formatError, [NotNull] string s)
        : this(Parsing.BrowsePathParser.FormatErrorMessage(formatError, s), formatError)
    {
        // The message is built from formatError and s by the chained constructor before these
        // checks run, so a null argument reaches FormatErrorMessage first.
        ContractUtils.RequiresNotNull(formatError, "formatError");
        ContractUtils.RequiresNotNull(s, "s");
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="BrowsePathFormatException"/> class with a specified error message and a specified parsing error.
    /// </summary>
    /// <param name="message">Message that describes the error.</param>
    /// <param name="formatError">Object that describes the error.</param>
    public BrowsePathFormatException([NotNull] [LocalizationRequired(true)] string message, [NotNull] IStringParsingError formatError)
        : this(message, null, formatError)
    {
        // These checks run after the three-argument constructor has already run with the same
        // values.
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(formatError, "formatError");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BrowsePathFormatException"/> class with a specified error message, a specified inner exception, and a specified parsing error.
    /// </summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The inner exception. If the <paramref name="innerException"/> parameter is not a null reference
    /// (<c>Nothing</c> in Visual Basic), the current exception is raised in a <b>catch</b>
    /// block that handles the inner exception.</param>
    /// <param name="formatError">Object that describes the error.</param>
    public BrowsePathFormatException(
        [NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException,
        [NotNull] IStringParsingError formatError)

        : base(message, innerException)
    {
        // FormatError is assigned through its private setter, which carries the non-null rule.
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(formatError, "formatError");
        FormatError = formatError;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BrowsePathFormatException"/> class with serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data. The <paramref name="info"/> parameter cannot be a null reference (<c>Nothing</c> in Visual Basic).</param>
    /// <param name="context">The contextual information about the source or destination. The <paramref name="context"/> parameter cannot be a null reference (<c>Nothing</c> in Visual Basic).</param>
    /// <exception cref="System.ArgumentNullException">This exception is thrown if the <paramref name="info"/> parameter is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    protected BrowsePathFormatException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // base(info, context) has already run when this check executes; the FormatError value
        // written by GetObjectData is read back below.
        ContractUtils.RequiresNotNull(info, "info");
        _formatError = (IStringParsingError)info.GetValue("FormatError", typeof(IStringParsingError));
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The error cause.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In case of COM interoperability, this property or method is exposed specially by the custom
    /// marshaler; the specified return type is not what an interop client sees.
    /// </para>
    /// </remarks>
    [NotNull]
    [Description("The error cause.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IStringParsingError FormatError
    {
        // The contract promises a non-null result to callers and to the static checker; COM
        // clients reach it through the explicit interface member, which casts it.
        get
        {
            ContractUtils.EnsuresNotNullResult<IStringParsingError>();
            return _formatError;
        }
        private set
        {
            // The setter carries the same non-null rule as the invariant on _formatError, so any
            // assignment path inherits it.
            ContractUtils.RequiresNotNull(value, "value");
            _formatError = value;
        }
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SecurityCritical]   // Satisfy FxCop
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]    // Because of fake info == null check in base class called below
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // NoContract is used rather than a real requirement because the base GetObjectData
        // performs its own null check on info.
        NoContract.RequiresNotNull(info, "info");

        // The base data must be written first; the extra entry is added under the key
        // "FormatError", which must not clash with names the base class uses.
        base.GetObjectData(info, context);
        // The stored value must be serializable itself, or serializing the exception fails at this
        // point.
        info.AddValue("FormatError", FormatError);
    }

    #endregion

    #region _BrowsePathFormatException Members

    string _BrowsePathFormatException.DisplayString
    {
        get
        {
            // COM clients cannot call the overridden ToString directly, so the text is exposed as
            // a property.
            return ToString();
        }
    }

    StringParsingError _BrowsePathFormatException.FormatError
    {
        get
        {
            // The cast assumes the error object is a StringParsingError; any other
            // IStringParsingError implementation throws InvalidCastException here for COM callers.
            return (StringParsingError) FormatError;
        }
    }

    // COM clients see the exception's own Data dictionary through a wrapper, so entries added through either view
    // show in both.
    BriviNex.BaseLib.Collections.ComTypes._Dictionary _BrowsePathFormatException.Data =>
        new BriviNex.BaseLib.Collections.Internal.DictionaryWrapper(Data);

    #endregion

    #region Private Fields

    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IStringParsingError _formatError;

    #endregion

    #region Object Invariant

    // Under Code Contracts runtime checking this invariant is checked after every public member,
    // so _formatError must be set before a constructor returns.
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        System.Diagnostics.Contracts.Contract.Invariant(_formatError != null);
    }

    #endregion

}
}
