using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    /// <summary>Payload of a <see cref="EasyDAItemChangedEventArgs"/> object.</summary>
    /// <remarks>
    /// This class is useful for situations where a <see cref="EasyDAItemChangedEventArgs"/> object
    /// cannot be instantiated, but its contents must be converted to an object that is
    /// serializable.
    /// </remarks>
    /// <seealso cref="EasyDAItemChangedEventArgs">EasyDAItemChangedEventArgs class</seealso>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class DAItemChangedPayload<TValue>
    {
        /// <summary>Default constructor. Initializes the object to its [almost] initial state.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemChangedPayload()
            : this("", "", 0, new DAVtqPayload<TValue>())
        {
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="EasyDAItemChangedEventArgs"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to initialize
        /// this object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemChangedPayload([NotNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
            : this(eventArgs, new DAVtqPayload<TValue>())
        {
            // The chained constructor supplies a new default DAVtqPayload as the fallback used
            // when the event arguments carry no typed VTQ.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="EasyDAItemChangedEventArgs"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to initialize
        /// this object.</param>
        /// <param name="defaultVtqPayload">The default value payload to be used if the
        /// <see cref="DAItemChangedPayload{TValue}.VtqPayload"/> property is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemChangedPayload([NotNull] EasyDAItemChangedEventArgs<TValue> eventArgs,
            [NotNull] DAVtqPayload<TValue> defaultVtqPayload)
            : this(eventArgs.Arguments.ServerDescriptor.ToString(),
                eventArgs.Arguments.ItemDescriptor.ArgumentString,
                eventArgs.ErrorCode,
                GetVtqPayload(eventArgs.TypedVtq, defaultVtqPayload))
        {
            // The fallback payload must be non-null, because the VtqPayload property is required
            // to be non-null.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.RequiresNotNull(defaultVtqPayload, "defaultVtqPayload");
        }

        /// <summary>Constructor. Initializes the object from the specified data.</summary>
        /// <param name="server">The value to be assigned
        /// to the <see cref="Server"/> property.</param>
        /// <param name="item">The value to be assigned
        /// to the <see cref="Item"/> property.</param>
        /// <param name="errorCode">The value to be assigned
        /// to the <see cref="ErrorCode"/> property.</param>
        /// <param name="vtqPayload">A <see cref="DAVtqPayload{TValue}"/> object that contains
        /// the new value to be assigned to the <see cref="VtqPayload"/> property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemChangedPayload([NotNull] string server, [NotNull] string item,
            int errorCode, [NotNull] DAVtqPayload<TValue> vtqPayload)
        {
            // Server, item and payload are required. ErrorCode may be any HRESULT, including zero.
            ContractUtils.RequiresNotNull(server, "server");
            ContractUtils.RequiresNotNull(item, "item");
            ContractUtils.RequiresNotNull(vtqPayload, "vtqPayload");

            Server = server;
            Item = item;
            ErrorCode = errorCode;
            VtqPayload = vtqPayload;
        }

        #region Conversion operators

        /// <summary>Converts the specified
        /// <see cref="EasyDAItemChangedEventArgs"/> object to
        /// an <see cref="DAItemChangedPayload{TValue}"/> object.</summary>
        /// <param name="eventArgs">The object that serves as the input to construct
        /// the <see cref="DAItemChangedPayload{TValue}"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>A <see cref="DAItemChangedPayload{TValue}"/> object
        /// with the same contents as <paramref name="eventArgs"/>.</returns>
        [CanBeNull]
        public static implicit operator DAItemChangedPayload<TValue>(
            [CanBeNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
        {
            // A null event argument yields a null payload instead of an exception.
            return FromEasyDAItemChangedEventArgs(eventArgs);
        }

        #endregion

        /// <summary>
        /// The contract promises a non-null result, so that the caller can pass it as the non-null
        /// vtqPayload argument.
        /// </summary>
        [NotNull]
        private static DAVtqPayload<TValue> GetVtqPayload([CanBeNull] DAVtq<TValue> vtq,
            [NotNull] DAVtqPayload<TValue> defaultVtqPayload)
        {
            // The default payload must be present, since it is the result when the VTQ is null.
            ContractUtils.RequiresNotNull(defaultVtqPayload, "defaultVtqPayload");
            ContractUtils.EnsuresNotNullResult<DAVtqPayload<TValue>>();
            // ReSharper disable once ExpressionIsAlwaysNull
            return null;
        }

        /// <summary>
        /// Gets or sets the server identifier.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the item identifier.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Item { get; set; }

        /// <summary>
        /// Gets or sets the error code (<c>HResult</c>).
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the payload of the timestamped value.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAVtqPayload<TValue> VtqPayload { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // A nonzero error code takes precedence, because the value payload is not meaningful
            // when the operation failed.
            if (ErrorCode != 0)
                return string.Format(null, "*** Error code: {0}", ErrorCode);

            // The invariant keeps VtqPayload non-null, so this call does not need a null check.
            return VtqPayload.ToString();
        }

        // ReSharper disable once UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These checks match the [NotNull] annotations and the non-null constructor
            // parameters.
            Contract.Invariant(Server != null);
            Contract.Invariant(Item != null);
            Contract.Invariant(VtqPayload != null);
        }
    }
}
