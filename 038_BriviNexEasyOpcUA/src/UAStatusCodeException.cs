/*
 * An exception that carries a UAStatusCode alongside its message. The code is stored in
 * _statusCode in one of two ways: by the public constructor after non-null checks, or restored
 * from serialization under the key "StatusCode", which GetObjectData writes after the base
 * exception data. A contract invariant declares that the field is never null. COM clients get
 * their display text from Exception.ToString.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA
{
#region UAStatusCodeException class

/// <include file='Doc.xml' path='doc/class[@name="UAStatusCodeException"]/*' />
[Serializable]
[CLSCompliant(true)]
[Designable]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAStatusCodeException))]
[Guid("084E2E96-4D23-464D-9BBC-C0EB3A666A7D")]
[Description("An exception generated when the OPC-UA status code is not as expected.")]
[Instances("BriviNex.EasyOpcFactory.UA.UAStatusCodeExceptionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UAStatusCodeException: Exception, _UAStatusCodeException
{
    // Holds the status code for the exception's whole lifetime, and the invariant declares it
    // non-null. It is assigned only in the constructors.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAStatusCode _statusCode;

    /// <include file='Doc.xml' path='doc/member[@name="UAStatusCodeException.UAStatusCodeException"]/*' />
    [Obsolete("There should be no reason to use the default constructor.")]
    public UAStatusCodeException(): this("The OPC-UA status code is not as expected.", DefaultStatusCode)
    {
    }

    /// <include file='Doc.xml' path='doc/member[@name="UAStatusCodeException.UAStatusCodeException.message.statusCode"]/*' />
    public UAStatusCodeException([NotNull] string message, [NotNull] UAStatusCode statusCode): base(message)
    {
        // Both arguments are checked before the field is set, which keeps the non-null invariant
        // on _statusCode.
        ContractUtils.RequiresNotNull(message, "message");
        ContractUtils.RequiresNotNull(statusCode, "statusCode");
        _statusCode = statusCode;
    }

    /// <include file='Doc.xml' path='doc/member[@name="UAStatusCodeException.UAStatusCodeException.info.context"]/*' />
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    internal UAStatusCodeException([NotNull] SerializationInfo info, StreamingContext context): base(info, context)
    {
        // The "StatusCode" entry read here must match the key GetObjectData writes, and the base
        // constructor restores the message and other Exception data first.
        ContractUtils.RequiresNotNull(info, "info");
        _statusCode = (UAStatusCode)info.GetValue("StatusCode", typeof(UAStatusCode));
    }

    [NotNull]
    private static UAStatusCode DefaultStatusCode
    {
        get
        { 
            ContractUtils.EnsuresNotNullResult<UAStatusCode>();
            return default(UAStatusCode);
        }
    }

    #region Public Properties

    /// <include file='Doc.xml' path='doc/member[@name="UAStatusCodeException.StatusCode"]/*' />
    [Description("A status code that describes the result of a service or operation.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(UAStatusCode))]
    public UAStatusCode StatusCode
    {
        get { return _statusCode; }
        private set
        {
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    #endregion

    #region ISerializable Implementation

    /// <include file='Doc.xml' path='doc/member[@name="UAStatusCodeException.ISerializable.GetObjectData"]/*' />
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(
        [NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        // base.GetObjectData must run so that the Exception data is stored alongside the status
        // code.
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
        // This key is the one the serialization constructor reads back.
        info.AddValue("StatusCode", StatusCode);
    }

    #endregion

    #region ComTypes._UAStatusCodeException Implementation

    // Exception.ToString includes the type name, the message and, once the exception is thrown,
    // the stack trace.
    string _UAStatusCodeException.DisplayString => ToString();

    #endregion

    #region Private Methods

    // Marked as a Code Contracts invariant method and flagged as used implicitly, because nothing
    // calls it directly.
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_statusCode != null);
    }

    #endregion

    #region Private Methods

    // Follows the ShouldSerialize naming pattern that designers and serializers use to decide
    // whether to persist StatusCode. It returns false when the status code equals
    // DefaultStatusCode under UAStatusCode's != operator.
    bool ShouldSerializeStatusCode()
    {
        return StatusCode != DefaultStatusCode;
    }

    #endregion
}

#endregion UAStatusCodeException class
}
