using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib
{

/// <summary>
/// An exception thrown when the member with the specified name has not been found.
/// </summary>
[Serializable]
[Description("An exception thrown when the member with the specified name has not been found.")]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[ComDefaultInterface(typeof(_MemberNotFoundException)), ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Guid("6DFDEFC2-49DA-418B-8C8C-CDA29E930781")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
public class MemberNotFoundException : Exception, _MemberNotFoundException
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _memberName;

    /// <summary>
    /// Initializes a new instance of the <see cref="MemberNotFoundException"/> class, with the specified member name.
    /// </summary>
    /// <param name="memberName">Name of the member that has not been found.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="memberName"/> parameter is <see langword="null" />.</exception>
    /// <remarks>
    /// The default message is set to the value of the <see cref="Resource1.MemberNotFoundException_DefaultMessage"/>
    /// resource string.
    /// </remarks>
    public MemberNotFoundException([NotNull] string memberName)
        : this(string.Format(System.Globalization.CultureInfo.CurrentCulture,
            Resource1.MemberNotFoundException_DefaultMessage, memberName), memberName)
    {
        ContractUtils.RequiresNotNull(memberName, nameof(memberName));
    }

    /// <overloads>
    /// Initializes a new instance of the <see cref="MemberNotFoundException"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="MemberNotFoundException"/> class, with the specified
    /// exception message and member name.
    /// </summary>
    /// <param name="message">Exception message to use.</param>
    /// <param name="memberName">Name of the member that has not been found.</param>
    public MemberNotFoundException([NotNull, LocalizationRequired(true)] string message,
        [NotNull] string memberName)
        : base(message)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
        ContractUtils.RequiresNotNull(memberName, nameof(memberName));
        MemberName = memberName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemberNotFoundException" /> class, with the specified
    /// exception message, member name, and inner exception.
    /// </summary>
    /// <param name="message">Exception message to use.</param>
    /// <param name="innerException">Inner exception to use.</param>
    /// <param name="memberName">Name of the member that has not been found.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="message" /> parameter OR the <paramref name="memberName" /> parameter is
    /// <see langword="null" />.</exception>
    public MemberNotFoundException([NotNull, LocalizationRequired(true)] string message,
        [CanBeNull] Exception innerException, [NotNull] string memberName)
        : base(message, innerException)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
        ContractUtils.RequiresNotNull(memberName, nameof(memberName));
        MemberName = memberName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MemberNotFoundException"/> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info"/> parameter is <see langword="null" />.</exception>
    protected MemberNotFoundException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        MemberName = info.GetString("MemberName");
    }

    /// <summary>
    /// Gets the name of the member that has not been found.
    /// </summary>
    /// <remarks>
    /// The member name is a public property so that the information is serialized in the case that the exception
    /// is serialized.
    /// </remarks>
    [Description("The name of the member that has not been found.")]
    public string MemberName
    {
        get { return _memberName; }
        private set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _memberName = value;
        }
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo "/> with information about the exception.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="info"/> parameter is <see langword="null" />.</exception>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("MemberName", MemberName);
    }

    #region MemberNotFoundException Members

    #region DisplayString Property
    string _MemberNotFoundException.DisplayString
    {
        get { return ToString(); }
    }
    #endregion

    // COM clients see the exception's own Data dictionary through a wrapper.
    Collections.ComTypes._Dictionary _MemberNotFoundException.Data =>
        new Collections.Internal.DictionaryWrapper(Data);
    #endregion

#if CONTRACTS_FULL
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_memberName != null);
    }
#endif
}

}
