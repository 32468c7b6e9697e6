using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Transfer
{
    /// <summary>
    /// Arguments containing basic result information.
    /// </summary>
    [Serializable, CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designable(true)]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.Connectivity.ResultArgumentsInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Result Arguments"), Description("Arguments containing basic result information.")]
    public class ResultArguments : Info
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultArguments"/> class.
        /// </summary>
        public ResultArguments()
        {
            // Both strings start as "" to satisfy the non-null rule that the setters enforce, so a
            // default instance has no null members.
            _errorId = "";
            _errorMessage = "";
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ResultArguments"/> class by copying the specified object.
        /// </summary>
        /// <param name="resultArguments">The argument values to be copied into the new instance.</param>
        public ResultArguments([NotNull] ResultArguments resultArguments)
        {
            Always.RequiresNotNull(resultArguments, nameof(resultArguments));

            // The fields are assigned directly; the source already guarantees non-null strings, so
            // the setter checks are not needed.
            _errorId = resultArguments.ErrorId;
            _errorMessage = resultArguments.ErrorMessage;
            // The exception is copied with WeakClone rather than shared, so the copy and the
            // source do not hold one exception reference; the normalized cache starts empty and is
            // rebuilt on demand.
            Exception = ObjectUtilities.WeakClone(resultArguments.Exception);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ResultArguments"/> class
        /// with information from deserialization.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected ResultArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Binary data carries only the normalized form, so after deserialization Exception
            // holds a NormalizedException, not the original exception type.
            _errorId = info.GetStringNotNull(nameof(ErrorId));
            _errorMessage = info.GetStringNotNull(nameof(ErrorMessage));
            // Assigning through the property clears the normalized cache so that it is rebuilt
            // from the restored value.
            Exception = info.GetObject<Exception>("NormalizedException");
        }

        #endregion // Construction

        #region Operators

        /// <summary>
        /// Determines whether the specified <see cref="ResultArguments" />
        /// instances are considered equal.
        /// </summary>
        /// <param name="left">The first <see cref="ResultArguments" />
        /// to compare, or <b>null</b>.</param>
        /// <param name="right">The second <see cref="ResultArguments" />
        /// to compare, or <b>null</b>.</param>
        /// <returns><b>true</b> if
        /// <paramref name="left" /> and
        /// <paramref name="right" /> are considered equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
        {
            // object.Equals handles nulls and then dispatches to the virtual Equals, so a
            // subclass's comparison also applies through these operators.
            return object.Equals(left, right);
        }


        /// <summary>
        /// Determines whether the specified <see cref="ResultArguments" />
        /// instances are considered not equal.
        /// </summary>
        /// <param name="left">The first <see cref="ResultArguments" />
        /// to compare, or <b>null</b>.</param>
        /// <param name="right">The second <see cref="ResultArguments" />
        /// to compare, or <b>null</b>.</param>
        /// <returns><b>true</b> if
        /// <paramref name="left" /> and
        /// <paramref name="right" /> are considered not equal, otherwise <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] ResultArguments left, [CanBeNull] ResultArguments right)
        {
            return !object.Equals(left, right);
        }

        #endregion // Operators

        #region Properties

        /// <summary>
        /// Gets or sets the error ID of the error.
        /// </summary>
        /// <returns>
        /// The error ID of the error. The default is an empty string ("").
        /// </returns>
        /// <preconditions>
        /// <precondition>The value of the property cannot be null.</precondition>
        /// </preconditions>
        [ArgumentDirections(ArgumentDirections.Result)]
        [DataMember, Category("Result"), DisplayName("Error ID")]
        [Description("The error ID of the error."), DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string ErrorId
        {
            get => _errorId;
            // A null value throws ArgumentNullException, which is what the InvalidValue attribute
            // declares for this property.
            set => _errorId = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// A message that describes the current exception. The default is an empty string ("").
        /// </returns>
        /// <preconditions>
        /// <precondition cref="ErrorMessage">The value of the property cannot be null.</precondition>
        /// </preconditions>
        [ArgumentDirections(ArgumentDirections.Result)]
        [DataMember, Category("Result"), DisplayName("Error Message")]
        [Description("A message that describes the current exception."), DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [ColumnDisplay(MinimumWidth = -204)]
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                // A null value throws ArgumentNullException, which is what the InvalidValue
                // attribute declares for this property.
                Always.RequiresNotNull(value, nameof(value));
                _errorMessage = value;
            }
        }

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        /// <returns>
        /// The information about the reason of the failure of the operation.
        /// </returns>
        /// <remarks>
        /// <p>
        /// Setting a new value on this property invalidates the cached
        /// <see cref="NormalizedException"/> property.
        /// </p>
        /// </remarks>
        [ArgumentDirections(ArgumentDirections.Result)]
        [DataMember, Category("Result"), DisplayName("Exception")]
        [Description("The information about the reason of the failure of the operation."), DefaultValue(null)]
        [PropertyBehavior(true)]
        [CanBeNull]
// ReSharper disable RedundantNameQualifier
        public System.Exception Exception
// ReSharper restore RedundantNameQualifier
        {
            get => _exception;
            set
            {
                // Assigning the same instance again leaves the cached normalized form in place; a
                // different instance, including null, discards it.
                if (ReferenceEquals(value, _exception))
                    return;
                _exception = value;
                // The cache must be cleared so NormalizedException never reflects an old
                // exception.
                _normalizedException = null;
            }
        }

        /// <summary>
        /// Gets a normalized <see cref="NormalizedException"/>, or nothing if there was no error.
        /// </summary>
        /// <value>
        /// A normalized <see cref="NormalizedException"/>, or nothing if there was no error.
        /// </value>
        [DataMember, Category("Result"), DisplayName("Normalized Exception"),
        Description("A normalized Exception, or nothing if there was no error."), DefaultValue(null)]
        [CanBeNull]
        public NormalizedException NormalizedException
        {
            get
            {
                // With no exception the result is null and the cache is left untouched.
                if (_exception == null)
                    return null;
                // The normalized form is computed lazily on first access and reused until
                // Exception changes.
                if (_normalizedException == null)
                    _normalizedException = ExceptionUtilities.Normalize(_exception);
                return _normalizedException;
            }
        }

        #endregion // Properties

        #region Public methods

        /// <summary>
        /// Sets all members of this structure based on the contents of the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public virtual void Assign([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // Exception is set first; the error ID and message come from that same exception, and
            // a null Message becomes "" because the setter rejects null.
            Exception = exception;
            ErrorId = exception.GetErrorId();
            ErrorMessage = exception.Message ?? "";
        }

        /// <summary>
        /// Sets all members of this structure based on the contents of the <paramref name="eventArgs"/> argument.
        /// </summary>
        /// <param name="eventArgs">The operation event arguments.</param>
        public void Assign([NotNull] OperationEventArgs eventArgs)
        {
            Always.RequiresNotNull(eventArgs, nameof(eventArgs));

            // Null error ID or message from the source is mapped to "" so the non-null setters do
            // not throw.
            Exception = eventArgs.Exception;
            ErrorId = eventArgs.ErrorId ?? "";
            ErrorMessage = eventArgs.ErrorMessage ?? "";
        }

        /// <summary>
        /// Sets all members of this structure based on the contents of the <paramref name="operationResult"/> argument.
        /// </summary>
        /// <param name="operationResult">The operation result.</param>
        public void Assign([NotNull] OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));

            // Null error ID or message from the source is mapped to "" so the non-null setters do
            // not throw.
            Exception = operationResult.Exception;
            ErrorId = operationResult.ErrorId ?? "";
            ErrorMessage = operationResult.ErrorMessage ?? "";
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">An object to be compared with the current object.</param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a derived instance is never equal to a base
            // instance even with the same values.
            if (obj.GetType() != GetType())
                return false;
            var other = (ResultArguments) obj;
            // Exception is not part of equality, so two results differing only in their exceptions
            // compare equal.
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Hashing only ErrorId is consistent with Equals, because equal objects share the same
            // ErrorId.
            return ErrorId.GetHashCode();
        }

        /// <summary>
        /// Returns the fully qualified type name of this instance, followed by the value of the <see cref="ErrorId"/> property and the value of the <see cref="ErrorMessage"/> property.
        /// </summary>
        /// <returns>
        /// This instance followed by the value of the <see cref="ErrorId"/> property and the value of the <see cref="ErrorMessage"/> property.
        /// </returns>
        public override string ToString()
        {
            // With no exception the result is empty even if ErrorId or ErrorMessage hold text. For
            // example, ID "E1" with message "Timeout" gives "*** Failure E1: Timeout".
            if (Exception == null)
                return string.Empty;
            if (string.IsNullOrEmpty(ErrorId))
                return "*** Failure: " + ErrorMessage;
            else
                return "*** Failure " + ErrorId + ": " + ErrorMessage;
        }

        #endregion // Public methods

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so it copies the exception with WeakClone,
            // as that constructor does.
            return DeepClone();
        }

        #endregion // ICloneable Members

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Base data is written first; the deserialization constructor reads the base through
            // the base constructor in the same way.
            base.GetObjectData(info, context);

            info.AddValue(nameof(ErrorId), ErrorId);
            info.AddValue(nameof(ErrorMessage), ErrorMessage);
            // The original exception is not written, only its normalized form, under the name that
            // the deserialization constructor reads.
            info.AddValue("NormalizedException", NormalizedException);
        }

        #endregion // ISerializable Members

        #region Protected and internal methods

        /// <summary>
        /// Indicates whether this object and another instance of the same type are equal.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>
        /// <b>true</b> if the two objects are equal, otherwise <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] ResultArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // The ordinal string comparison is case-sensitive; Exception is ignored, which is
            // consistent with GetHashCode.
            return base.Equals(other) &&
                string.Equals(ErrorId, other.ErrorId) &&
                string.Equals(ErrorMessage, other.ErrorMessage);
        }

        /// <summary>
        /// Reads the members of this object from the XML element content.
        /// </summary>
        /// <param name="reader">The source reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The base elements are read first, and the elements then follow in the same order
            // WriteXmlElement writes them, because the reader consumes them in sequence.
            base.ReadXmlElement(reader);

            // A missing element yields "", which is the same default the writer omits, so an empty
            // value round-trips.
            ErrorId = reader.ReadElementContentAsStringWithDefault("ErrorId", XmlNs, "");
            ErrorMessage = reader.ReadElementContentAsStringWithDefault("ErrorMessage", XmlNs, "");
            // Only the normalized form travels in XML, so after reading, Exception is a
            // NormalizedException.
            Exception = reader.DeserializeIfPresent<NormalizedException>("NormalizedException", XmlNs);
        }

        /// <summary>
        /// Writes the members of this object as XML element content.
        /// </summary>
        /// <param name="writer">The destination writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);

            writer.WriteElementStringWithDefault("ErrorId", XmlNs, ErrorId, "");
            writer.WriteElementStringWithDefault("ErrorMessage", XmlNs, ErrorMessage, "");
            // Nothing is written when there is no exception, and the reader then leaves Exception
            // null.
            writer.SerializeIfNotNull("NormalizedException", XmlNs, NormalizedException);
        }

        #endregion // Protected and internal methods

        #region Private methods

        // The namespace is looked up from this instance on each use and shared by reading and
        // writing, so both sides agree.
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        [NotNull]
        private ResultArguments DeepClone()
        {
            return new ResultArguments(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // Private methods

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _errorId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private string _errorMessage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        // ReSharper disable RedundantNameQualifier
        private System.Exception _exception;
        // ReSharper restore RedundantNameQualifier

        // normalized Exception. Always initialize from Exception
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private NormalizedException _normalizedException;

        #endregion // Private Fields
    }
}
