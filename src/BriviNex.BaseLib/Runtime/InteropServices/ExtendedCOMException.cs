using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// A COM exception with extended error information.
/// </summary>
/// <remarks>
/// Class <b>ExtendedCOMException</b> extends the <see cref="System.Runtime.InteropServices.COMException"/>
/// class with an error detail from a COM connection (XML qualified name + structured data), and
/// additional access from COM.
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[Description(@"A COM exception with extended error information.")]
[DisplayName(@"Extended COM Exception")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("F86A609B-4822-4F88-871B-F5F17509D035")]
[ComVisible(true)]
[ComDefaultInterface(typeof (_ExtendedCOMException))]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExtendedCOMException : COMException,
    _ExtendedCOMException,
    IErrorIdProvider
{
    // Fields
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Lazy<_Dictionary> _lazyData;

    /// <summary>
    /// Starts as Empty rather than null, so ErrorId can always be read and gives an empty string
    /// when no name was set.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XmlQualifiedName2 _qualifiedName = XmlQualifiedName2.Empty;

    // Constructors
    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class.
    /// </summary>
    public ExtendedCOMException()
    {
        // Every constructor must call Construct, or reading Data through the COM interface would
        // hit a null Lazy.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// existing <see cref="System.Runtime.InteropServices.COMException" />.
    /// </summary>
    /// <param name="comException">The existing <see cref="System.Runtime.InteropServices.COMException" />.</param>
    public ExtendedCOMException([NotNull] COMException comException):
        this(Always.PassThroughNonNull(comException, nameof(comException)).Message ?? "", Always.PassThroughNonNull(comException, nameof(comException)).ErrorCode)
    {
        // The message and error code are copied from the given exception, but its inner exception
        // and stack trace are not carried over.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    public ExtendedCOMException([NotNull] string message):
        base(Always.PassThroughNonNull(message, nameof(message)))
    {
        // The error code stays at whatever the base COMException constructor sets by default when
        // none is given.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message and nested exception.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    /// <param name="inner">The nested exception into which this instance will be wrapped.</param>
    public ExtendedCOMException([NotNull] string message, [CanBeNull] Exception inner):
        base(Always.PassThroughNonNull(message, nameof(message)), inner)
    {
        // Here the inner exception goes through the base constructor, unlike the overloads that
        // also take an error code.
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    /// <param name="errorCode">The error code of the error.</param>
    public ExtendedCOMException([NotNull] string message, int errorCode):
        base(Always.PassThroughNonNull(message, nameof(message)), errorCode)
    {
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message and nested exception.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    /// <param name="errorCode">The error code of the error.</param>
    /// <param name="inner">The nested exception into which this instance will be wrapped.</param>
    public ExtendedCOMException([NotNull] string message, int errorCode, [CanBeNull] Exception inner):
        base(Always.PassThroughNonNull(message, nameof(message)), errorCode)
    {
        // COMException has no constructor that takes message, code and inner together, so the
        // inner exception is attached after base construction.
        Construct();
        ExceptionExtension.SetInternalInnerException(this, inner);
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message, error code, error detail and nested exception.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    /// <param name="errorCode">The error code of the error.</param>
    /// <param name="qualifiedName">The XML qualified name of the error.</param>
    /// <param name="inner">The nested exception into which this instance will be wrapped.</param>
    public ExtendedCOMException([NotNull] string message, int errorCode, [NotNull] XmlQualifiedName2 qualifiedName,
        [CanBeNull] Exception inner):
        base(Always.PassThroughNonNull(message, nameof(message)), errorCode)
    {

        // Checked before any state is set, so a null name throws without leaving a partly built
        // instance.
        Always.RequiresNotNull(qualifiedName, nameof(qualifiedName));

        Construct();
        ExceptionExtension.SetInternalInnerException(this, inner);
        // Assigned after Construct so this value replaces the Empty set by the field initializer.
        _qualifiedName = qualifiedName;
    }

    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with the specified
    /// error message, error code, error detail and nested exception.
    /// </summary>
    /// <param name="message">The text for the error message.</param>
    /// <param name="errorCode">The error code of the error.</param>
    /// <param name="qualifiedName">The XML qualified name of the error.</param>
    public ExtendedCOMException([NotNull] string message, int errorCode, [NotNull] XmlQualifiedName2 qualifiedName):
        base(Always.PassThroughNonNull(message, nameof(message)), errorCode)
    {
        Always.RequiresNotNull(qualifiedName, nameof(qualifiedName));

        Construct();
        _qualifiedName = qualifiedName;
    }

    // Serialization
    /// <summary>
    /// Initializes a new instance of the ExtendedCOMException class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
    [Throws(typeof(ArgumentNullException))]
    protected ExtendedCOMException([NotNull] SerializationInfo info, StreamingContext context):
        base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The serialization constructor skips field initializers' intent only in ordering; the
        // name is read back and must be present and non-null.
        Construct();
        // Reads the key written in GetObjectData; data stored without this key will fail to
        // deserialize.
        _qualifiedName = info.GetObjectNotNull<XmlQualifiedName2>(nameof(QualifiedName));
    }

    // Properties
    /// <summary>
    /// Gets/sets the XML qualified name of the error. (Value of null is not allowed.)
    /// </summary>
    [Description(@"Contains the XML qualified name of the error.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public XmlQualifiedName2 QualifiedName
    {
        [DebuggerStepThrough]
        get
        {
            return _qualifiedName;
        }
        set
        {
            // Null is rejected so QualifiedName.IsEmpty in ErrorId never hits a null reference.
            _qualifiedName = Always.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Gets the error Id. (Empty string when no error.)
    /// </summary>
    [Description(@"The error Id. Empty string when no error.")]
    public string ErrorId
    {
        get
        {
            // An empty name gives an empty string rather than an empty Clark-notation form, so
            // callers can test for "no error" with an empty check.
            return !QualifiedName.IsEmpty ? ClarkNotation.Format(QualifiedName) : "";
        }
    }

    // Implementation of the ISerializable interface
    /// <summary>
    /// Sets the <see cref="System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first and this class adds one extra key, matching what the
        // protected constructor reads back.
        base.GetObjectData(info, context);
        info.AddValue(nameof(QualifiedName), _qualifiedName);
    }

    // Explicit implementations of _ExtendedCOMException
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ExtendedCOMException.DisplayString => ToString();

    /// <summary>
    /// The wrapper is built on first access and then reused, so every COM caller sees the same Data
    /// view.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    _Dictionary _ExtendedCOMException.Data => _lazyData.Value;

    Type _ExtendedCOMException.GetType()
    {
        return GetType();
    }

    Exception _ExtendedCOMException.InnerException
    {
        get
        {
            return InnerException;
        }
    }

    MethodBase _ExtendedCOMException.TargetSite
    {
        get
        {
            return TargetSite;
        }
    }

    int _ExtendedCOMException.HResult
    {
        get
        {
            return HResult;
        }
    }

    // Private methods
    private void Construct()
    {
        // The delegate points at an instance method, so it can only be created here once the
        // object exists, not in a field initializer.
        _lazyData = new Lazy<_Dictionary>(MakeData);
    }

    [NotNull]
    [ElementsCanBeNull]
    private _Dictionary MakeData()
    {
        // Wraps the exception's own Data dictionary, so entries added through either view show in
        // both.
        return new DictionaryWrapper(Data);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
