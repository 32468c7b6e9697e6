/*
 * Holds the outcome of an operation: an integer error code, a message that is never null, and an
 * optional exception. It can be filled from event arguments or operation results, and persisted by
 * binary, data-contract and XML serialization. The raw exception is kept as assigned, and its
 * normalized form is computed on first read and cached until Exception changes. Serialization
 * writes only the normalized form, which comes back into Exception on read. Equality and hashing
 * depend only on the exact runtime type and ErrorCode.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Connectivity
{
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(true)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances("BriviNex.BaseLibFactory.Connectivity.ResultArgumentsInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
public class ResultArguments : Info, ICloneable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _errorMessage;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private Exception _exception;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private NormalizedException _normalizedException;


    public ResultArguments()
    {
        // Starts from "" to satisfy the non-null invariant and to match the declared default
        // value.
        _errorMessage = "";
    }


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public ResultArguments([NotNull] ResultArguments resultArguments)
    {
        // Validates the argument and copies the error code, message and exception from it.
        ContractUtils.RequiresNotNull(resultArguments, "resultArguments");
        // Exception is set through the setter, so the copy starts with an empty normalization
        // cache. The exception object itself is shared, not cloned.
        ErrorCode = resultArguments.ErrorCode;
        _errorMessage = resultArguments.ErrorMessage;
        Exception = resultArguments.Exception;
    }


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected ResultArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The base class restores its own state; the error code, message and normalized exception
        // are read back here.
        ContractUtils.RequiresNotNull(info, "info");
        ErrorCode = info.GetInt32("ErrorCode");
        // The fallback to "" keeps the message non-null if the stored value is null.
        _errorMessage = info.GetString("ErrorMessage") ?? "";
        // The normalized exception read back is stored as the raw Exception, so after a round trip
        // Exception holds the normalized object.
        Exception = (NormalizedException)info.GetValue("NormalizedException", typeof(NormalizedException));
    }


    #region Object identity

    public static bool operator ==([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
    {
        return !Equals(left, right);
    }

    #endregion // Object identity


    #region Public properties

    [ArgumentDirections(ArgumentDirections.Result)]
    [PropertyBehavior(true)]
    [Category("Result")]
    [Description("Gets or sets the numerical error code of the error.")]
    [DefaultValue(0)]
    [DataMember]
    public int ErrorCode { get; set; }


    [ArgumentDirections(ArgumentDirections.Result)]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Category("Result")]
    [Description("Gets or sets a message that describes the current exception.")]
    [DefaultValue("")]
    [DataMember]
    public string ErrorMessage
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _errorMessage;
        }

        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            _errorMessage = value;
        }
    }


    [ArgumentDirections(ArgumentDirections.Result)]
    [PropertyBehavior(true)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Category("Result")]
    [Description("Gets or sets the information about the reason of the failure of the operation.")]
    [DefaultValue(null)]
    [DataMember]
    public Exception Exception
    {
        get
        {
            return _exception;
        }

        set
        {
            // Assigning the same instance again keeps the cached normalized form.
            if (ReferenceEquals(value, _exception))
                return;
            _exception = value;
            // A new exception invalidates the cache, so NormalizedException is recomputed from it
            // on the next read.
            _normalizedException = null;
        }
    }


    [CanBeNull]
    [Description("A normalized Exception object, or null if there was no error.")]
    [DefaultValue(null)]
    [DataMember]
    public NormalizedException NormalizedException
    {
        get
        {
            if (_exception == null)
                return null;

            // Normalization runs at most once per assigned exception, and the result is reused
            // until Exception changes.
            if (_normalizedException == null)
                _normalizedException = ExceptionUtilities.Normalize(_exception);
            return _normalizedException;
        }
    }
    #endregion // Public properties


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void Assign([NotNull] OperationEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

        ErrorCode = eventArgs.ErrorCode;
        // The ErrorMessage setter requires a non-null value, so a null message from the event
        // arguments fails its contract.
        ErrorMessage = eventArgs.ErrorMessage;
        Exception = eventArgs.Exception;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void Assign([NotNull] OperationResult operationResult)
    {
        ContractUtils.RequiresNotNull(operationResult, "operationResult");

        ErrorCode = operationResult.ErrorCode;
        ErrorMessage = operationResult.ErrorMessage;
        Exception = operationResult.Exception;
    }


    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(Object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so a derived instance never equals a base instance with
        // the same code.
        if (obj.GetType() != GetType())
            return false;
        var other = (ResultArguments)obj;
        return Equals(other);
    }


    public override int GetHashCode()
    {
        // Hashes only ErrorCode, the one field Equals compares, so equal instances share a hash
        // code.
        return ErrorCode.GetHashCode();
    }


    #region Implementation of ICloneable

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    object ICloneable.Clone()
    {
        // Returns a shallow MemberwiseClone, so the copy shares the exception and any cached
        // normalized exception.
        return Clone();
    }

    #endregion // Implementation of ICloneable


    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
        info.AddValue("ErrorCode", ErrorCode);
        info.AddValue("ErrorMessage", ErrorMessage);
        // Writes the normalized form rather than the raw exception; reading it here may fill the
        // cache. It is null when there is no exception.
        info.AddValue("NormalizedException", NormalizedException);
    }


    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] ResultArguments other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        // Only the error codes are compared; message and exception play no part, so results with
        // code 5 and different messages are equal.
        return Equals(ErrorCode, other.ErrorCode);
    }


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // Reads the elements forward-only in the order WriteXmlElement writes them, falling back
        // to 0, "" and no exception.
        ErrorCode = reader.ReadElementContentAsIntWithDefault("ErrorCode", XmlNs, 0);
        ErrorMessage = reader.ReadElementContentAsStringWithDefault("ErrorMessage", XmlNs, "");
        Exception = reader.DeserializeIfPresent<NormalizedException>("NormalizedException", XmlNs);
    }


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // Passes the same defaults that ReadXmlElement falls back to, so values written and read
        // back stay consistent.
        writer.WriteElementStringAsIntWithDefault("ErrorCode", XmlNs, ErrorCode, 0);
        writer.WriteElementStringWithDefault("ErrorMessage", XmlNs, ErrorMessage, "");
        writer.SerializeIfNotNull("NormalizedException", XmlNs, NormalizedException);
    }


    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Both XML read and write use this namespace, so every element lives in the
            // connectivity schema namespace.
            return BaseLibConnectivityXmlSchema.NamespaceName;
        }
    }


    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private ResultArguments Clone()
    {
        ContractUtils.EnsuresNotNullResult<ResultArguments>();
        // Strings are immutable, so sharing the message is harmless, but the exception objects are
        // shared references.
        return (ResultArguments)MemberwiseClone();
    }


    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Every constructor and the ErrorMessage setter keep this field non-null.
        Contract.Invariant(_errorMessage != null);
    }
}
}
