using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Data variable read event data - core.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    public class UADataVariableReadEventArgs : UADataVariableProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableReadEventArgs" /> class.
        /// </summary>
        /// <param name="serverOperationContext">The <see cref="UAServerOperationContext" /> instance containing the event data.</param>
        /// <param name="dataVariable"><see cref="UADataVariable" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="serverOperationContext" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataVariable" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableReadEventArgs([NotNull] UAServerOperationContext serverOperationContext,
            [NotNull] UADataVariable dataVariable)
            : base(serverOperationContext.PassThroughNonNull(nameof(serverOperationContext)),
                dataVariable.PassThroughNonNull(nameof(dataVariable)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableReadEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="UADataVariableReadEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableReadEventArgs([NotNull] UADataVariableReadEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // The copy gets its own attribute data instead of sharing the source's, so a handler
            // that changes one does not alter the other.
            Result = new UAAttributeData(eventArgs.Result);
        }

        /// <summary>
        /// The result of the read operation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// You may change this property only in the context of a Read event handler.
        /// </para>
        /// </remarks>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public UAAttributeData Result
        {
            get { return _result; }
            set
            {
                // Throwing on null keeps the Result non-null; before any handler sets it, it holds
                // a default-constructed value.
                _result = value.PassThroughNonNull(nameof(value));
            }
        }

        /// <summary>
        /// Sets the <see cref="Result"/> property to the specified <paramref name="attributeData"/> value, indicates that
        /// the event has been handled and returns from the function call.
        /// </summary>
        /// <param name="attributeData">Attribute data value.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="attributeData" /> is <see langword="null"/>.</para>
        /// </exception>
        public void HandleAndReturn([NotNull] UAAttributeData attributeData)
        {
            // The check comes before any assignment, so a null argument leaves both Result and
            // Handled unchanged.
            Always.RequiresNotNull(attributeData, nameof(attributeData));

            Result = attributeData;
            // Result is set before Handled, so by the time the event counts as handled, the result
            // is already in place.
            Handled = true;
        }

        /// <summary>
        /// Sets the <see cref="Result"/> property to a new <see cref="UAAttributeData" /> object based on the specified
        /// <paramref name="statusCode"/>, indicates that the event has been handled and returns from the function call.
        /// </summary>
        /// <param name="statusCode"><see cref="UAStatusCode" /> value.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statusCode" /> is <see langword="null"/>.</para>
        /// </exception>
        public void HandleAndReturn([NotNull] UAStatusCode statusCode)
        {
            // The timestamp is taken as UTC at the moment the handler answers.
            HandleAndReturn(new UAAttributeData(statusCode.PassThroughNonNull(nameof(statusCode)), DateTime.UtcNow));
        }

        /// <summary>
        /// Sets the <see cref="Result"/> property to a new <see cref="UAAttributeData" /> object based on the specified
        /// <paramref name="value"/>, indicates that the event has been handled and returns from the function call.
        /// </summary>
        /// <param name="value">Value to set.</param>
        public void HandleAndReturn([CanBeNull] object value)
        {
            // A null value is allowed here, unlike the status-code overloads.
            HandleAndReturn(new UAAttributeData(value, DateTime.UtcNow));
        }

        /// <summary>
        /// Sets the <see cref="Result"/> property to a new <see cref="UAAttributeData" /> object based on the specified
        /// <paramref name="value"/> and <paramref name="statusCode"/>, indicates that the event has been handled and
        /// returns from the function call.
        /// </summary>
        /// <param name="value">Value to set.</param>
        /// <param name="statusCode"><see cref="UAStatusCode" /> value.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="statusCode" /> is <see langword="null"/>.</para>
        /// </exception>
        public void HandleAndReturn([CanBeNull] object value, [NotNull] UAStatusCode statusCode)
        {
            // The status code is checked before the data is built, so a null status throws
            // ArgumentNullException.
            HandleAndReturn(new UAAttributeData(value, statusCode.PassThroughNonNull(nameof(statusCode)), DateTime.UtcNow));
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks>
        /// <para>Implicit usage. If you need to suppress ReSharper warning for non-use, make this attribute conditional
        /// to any custom symbol, for example <c>[UsedImplicitly(Conditional = "JETBRAINS_ANNOTATIONS")]</c>.</para>
        /// </remarks>
        public override string ToString()
        {
            return $"{base.ToString()}: {Result}";
        }

        /// <summary>Object invariant checks.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(Result != null);
        }

        /// <summary>
        /// Starts as empty attribute data, so Result is non-null even before any handler runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAAttributeData _result = new UAAttributeData();
    }
}
