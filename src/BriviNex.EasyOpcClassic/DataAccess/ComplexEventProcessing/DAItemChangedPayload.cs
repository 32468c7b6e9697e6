namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.DataAccess.Generic;

    #endregion

    /// <summary>
    /// Provides a <see cref="DAItem"/> changed event payload
    /// </summary>
    /// 
    [ComVisible(false)]
    [Description("An event payload for significant change in a subscribed OPC-DA item.")]
    [DisplayName("OPC-DA Item Changed Payload")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    public partial class DAItemChangedPayload<TValue> : Object2
    {
        #region Construction

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        public DAItemChangedPayload()
            : this("", "", "", new DAVtqPayload<TValue>())
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        /// <param name="eventArgs">
        /// An <see cref="EasyDAItemChangedEventArgs{TValue}"/> object containing the event data.
        /// </param>
        /// 
        public DAItemChangedPayload([NotNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
            : this(Always.PassThroughNonNull(eventArgs, "eventArgs"), new DAVtqPayload<TValue>())
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        /// <param name="eventArgs">
        /// An <see cref="EasyDAItemChangedEventArgs{TValue}"/> object containing the event data.
        /// </param>
        /// 
        /// <param name="defaultVtqPayload">
        /// A <see cref="DAVtqPayload{TValue}"/> object containing the default VTQ if not contained in
        /// <paramref name="eventArgs"/>.
        /// </param>
        /// 
        public DAItemChangedPayload
        (
            [NotNull] EasyDAItemChangedEventArgs<TValue> eventArgs,
            [NotNull] DAVtqPayload<TValue> defaultVtqPayload
        )
            : this(
               Always.PassThroughNonNull(eventArgs, "eventArgs").Arguments.ServerDescriptor.ToString() ?? "",
               Always.PassThroughNonNull(eventArgs, "eventArgs").Arguments.ItemDescriptor.ArgumentString,
               GetErrorId(Always.PassThroughNonNull(eventArgs, "eventArgs"), "??"),
               GetVtqPayload(Always.PassThroughNonNull(eventArgs, "eventArgs").TypedVtq, Always.PassThroughNonNull(defaultVtqPayload, "defaultVtqPayload")))
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        /// <param name="server">
        /// A <see cref="string"/> providing the server descriptor used for the operation.
        /// </param>
        /// 
        /// <param name="item">
        /// A <see cref="string"/> providing the item descriptor used for the operation.
        /// </param>
        /// 
        /// <param name="errorId">
        /// A <see cref="string"/> providing the error ID.
        /// </param>
        /// 
        /// <param name="vtqPayload">
        /// A <see cref="DAVtqPayload{TValue}"/> property providing the OPC-DA data VTQ.
        /// </param>
        /// 
        public DAItemChangedPayload(
            [NotNull] string server,
            [NotNull] string item,
            [NotNull] string errorId,
            [NotNull] DAVtqPayload<TValue> vtqPayload)
        {
            // Every string field and the payload must be non-null. Equality, hashing and ToString
            // dereference them without checks, so the property setters enforce the same rule.
            Always.RequiresNotNull(server, "server");
            Always.RequiresNotNull(item, "item");
            Always.RequiresNotNull(errorId, "errorId");
            Always.RequiresNotNull(vtqPayload, "vtqPayload");

            // The payload object is stored by reference, so later changes made through it show up
            // in this instance's equality and hash code.
            _server = server;
            _item = item;
            _errorId = errorId;
            _vtqPayload = vtqPayload;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Holds the server descriptor text. It is never null, and the empty string is the default.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _server;

        /// <summary>
        /// Holds the item descriptor text. It is never null, and the empty string is the default.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _item;

        /// <summary>
        /// Holds the value, timestamp and quality record. It is never null; the parameterless
        /// constructor supplies a default record.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAVtqPayload<TValue> _vtqPayload;

        /// <summary>
        /// Holds the error ID. Empty means no error, and ToString then shows the payload instead of
        /// the error.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _errorId;

        /// <summary>
        /// Maps event arguments to an error ID that is never null, substituting the given default
        /// when a failure carries no ID.
        /// </summary>
        [NotNull]
        private static string GetErrorId([NotNull] OperationEventArgs eventArgs,
            [NotNull] string defaultErrorId)
        {
            // A success, or a failure with an ID, yields the event's own ID, or empty if it is
            // null. A failure with a null or empty ID yields the default, "??" from the event-args
            // constructor, so a failure never looks error-free.
            return eventArgs.Succeeded || !String.IsNullOrEmpty(eventArgs.ErrorId)
                ? eventArgs.ErrorId ?? ""
                : defaultErrorId;
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines if two instances are equal.
        /// </summary>
        /// 
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the instances are equal.</returns>
        /// 
        public static bool operator ==([CanBeNull] DAItemChangedPayload<TValue> left,
            [CanBeNull] DAItemChangedPayload<TValue> right)
        {
            // Uses the static object.Equals, so two nulls are equal, one null is unequal, and
            // otherwise the overridden Equals runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines if two instances are different.
        /// </summary>
        /// 
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the instances are different.</returns>
        /// 
        public static bool operator !=([CanBeNull] DAItemChangedPayload<TValue> left,
            [CanBeNull] DAItemChangedPayload<TValue> right)
        {
            // Defined as the exact negation of the equality operator, so the two can never
            // disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Creates an instance of <see cref="DAItemChangedPayload{TValue}"/> from existing
        /// <see cref="EasyDAItemChangedEventArgs{TValue}"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="DAItemChangedPayload{TValue}"/> based on the existing event arguments.
        /// </returns>
        /// 
        /// <param name="eventArgs">
        /// An <see cref="EasyDAItemChangedEventArgs{TValue}"/> object containing the event data.
        /// </param>
        /// 
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator DAItemChangedPayload<TValue>([CanBeNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
        {
            // Null in gives null out, as the contract annotation states.
            return FromEasyDAItemChangedEventArgs(eventArgs);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the server descriptor.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="string"/> specifying the server descriptor.
        /// </value>
        /// 
        [DefaultValue("")]
        [Description("A string specifying the OPC-DA server.")]
        [DisplayName("Server")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Server { get { return _server; } set { _server = Always.PassThroughNonNull(value, "value"); } }

        /// <summary>
        /// Gets or sets the item descriptor.
        /// </summary>
        /// 
        /// <value>
        /// A <see cref="string"/> specifying the item descriptor.
        /// </value>
        /// 
        [DefaultValue("")]
        [Description("A string specifying the OPC-DA item.")]
        [DisplayName("Item")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Item { get { return _item; } set { _item = Always.PassThroughNonNull(value, "value"); } }

        /// <summary>
        /// Gets or sets the error ID of the error.
        /// </summary>
        /// 
        [DefaultValue("")]
        [Description("Gets the error ID of the error.")]
        [DisplayName("Error ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ErrorId { get { return _errorId; } set { _errorId = Always.PassThroughNonNull(value, "value"); } }

        /// <summary>
        /// Gets the OPC-DA data value, timestamp and quality.
        /// </summary>
        /// 
        [Description("An event payload for OPC-DA data value, timestamp and quality.")]
        [DisplayName("VTQ Payload")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAVtqPayload<TValue> VtqPayload { get { return _vtqPayload; } set { _vtqPayload = Always.PassThroughNonNull(value, "value"); } }

        #endregion

        #region Overridden Object Methods

        /// <summary>
        /// Indicates whether this instance and the specified object are equal.
        /// </summary>
        /// 
        /// <param name="obj">The object to compare.</param>
        /// 
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are equal.
        /// </returns>
        /// 
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so a derived payload never equals a base
            // payload, even when all fields agree.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAItemChangedPayload<TValue>)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// 
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// 
        public override int GetHashCode()
        {
            // Each step multiplies by the prime 397 and XORs in the next field, so the field order
            // changes the result. This uses the same fields as Equals, which keeps equal instances
            // hashing alike.
            return (((((base.GetHashCode()*397) ^ _server.GetHashCode())*397) ^ _item.GetHashCode())*397 ^ _vtqPayload.GetHashCode())*397 ^
                   _errorId.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents this instance.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="T:System.String" /> that represents this instance.
        /// </returns>
        /// 
        public override string ToString()
        {
            // An error ID takes precedence. For example, ID "E1" prints "*** Error ID: E1" and the
            // value record is not shown.
            return !String.IsNullOrEmpty(ErrorId)
                ? string.Format(CultureInfo.CurrentCulture, "*** Error ID: {0}", ErrorId)
                : VtqPayload.ToString();
        }

        #endregion

        #region Equality Members / Value Type Semantics

        /// <summary>
        /// Determines whether the specified <see cref="DAItemChangedPayload{TValue}"/> is equal to the current <see cref="DAItemChangedPayload{TValue}"/>
        /// instance.
        /// </summary>
        /// 
        /// <param name="other">
        /// The <see cref="DAItemChangedPayload{TValue}"/> to compare with the current
        /// <see cref="DAItemChangedPayload{TValue}"/> instance.
        /// </param>
        /// 
        /// <returns>
        /// true if the specified <see cref="DAItemChangedPayload{TValue}"/> instance is equal to the current <see cref="DAItemChangedPayload{TValue}"/> instance;
        /// otherwise, false.
        /// </returns>
        /// 
        protected bool Equals([NotNull] DAItemChangedPayload<TValue> other)
        {
            // Compares the base state first, then server, item, payload and error ID. The string
            // comparisons are ordinal and case-sensitive.
            Always.RequiresNotNull(other, "other");
            return base.Equals(other) && _server == other._server && _item == other._item &&
                Equals(_vtqPayload, other._vtqPayload) && _errorId == other._errorId;
        }

        #endregion

        #region Infrastructure - Type Test

        /// <summary>
        /// Invariant checks.
        /// </summary>
        /// 
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Members - Property Resetters and ShouldSerializers

        /// <summary>
        /// Called by the designer's Reset command, so it must produce the same default state the
        /// parameterless constructor uses.
        /// </summary>
        private void ResetVtqPayload()
        {
            VtqPayload = new DAVtqPayload<TValue>();
        }

        /// <summary>
        /// The payload is written out only when it differs from a default record, compared by value
        /// through the overloaded inequality operator.
        /// </summary>
        private bool ShouldSerializeVtqPayload()
        {
            return VtqPayload != new DAVtqPayload<TValue>();
        }

        #endregion
    }
}
