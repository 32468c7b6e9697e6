using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Data variable write event data - core.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    public class UADataVariableWriteEventArgs : UADataVariableProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableWriteEventArgs" /> class.
        /// </summary>
        /// <param name="serverOperationContext">The <see cref="UAServerOperationContext" /> instance containing the event data.</param>
        /// <param name="dataVariable"><see cref="UADataVariable" /> instance containing the event data.</param>
        /// <param name="attributeData"><see cref="UAStatusCode" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="serverOperationContext" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataVariable" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="attributeData" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableWriteEventArgs([NotNull] UAServerOperationContext serverOperationContext,
            [NotNull] UADataVariable dataVariable, [NotNull] UAAttributeData attributeData)
            : base(serverOperationContext.PassThroughNonNull(nameof(serverOperationContext)),
                dataVariable.PassThroughNonNull(nameof(dataVariable)))
        {
            // The constructor stores the value without calling ValidateAttributeData; only the
            // setter runs that virtual hook.
            Always.RequiresNotNull(attributeData, nameof(attributeData));
            _attributeData = attributeData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableWriteEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="UADataVariableWriteEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableWriteEventArgs([NotNull] UADataVariableWriteEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // Both the data and the result are copied, so this event never shares mutable state
            // with its source.
            _attributeData = new UAAttributeData(eventArgs.AttributeData);
            _result = new UAStatusCode(eventArgs.Result);
        }

        /// <summary>
        /// Attribute of the write operation.
        /// </summary>
        /// <remarks>
        /// <para>Property value cannot be <see langword="null" />.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// <para>A <c>set</c> accessor is used and the value of the assignment is <see langword="null" />.</para>
        /// </exception>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public UAAttributeData AttributeData
        {
            get
            {
                return _attributeData;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Derived classes can reject values by overriding the validation; the null check
                // comes first so overrides always receive a non-null value.
                ValidateAttributeData(value);
                // Assigned only after validation passes, so a rejected value leaves the previous
                // data in place.
                _attributeData = value;
            }
        }

        /// <summary>
        /// Validate attribute data.
        /// </summary>
        /// <param name="attributeData">Attribute data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="attributeData" /> is <see langword="null"/>.</para>
        /// </exception>
        protected virtual void ValidateAttributeData([NotNull] UAAttributeData attributeData)
        {
            // The base check only rejects null; overrides can add further rules.
            Always.RequiresNotNull(attributeData, nameof(attributeData));
        }

        /// <summary>
        /// The result of the write operation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// You may change this property only in the context of a Write event handler.
        /// </para>
        /// </remarks>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public UAStatusCode Result
        {
            get { return _result; }
            set
            {
                _result = value.PassThroughNonNull(nameof(value));
            }
        }

        /// <summary>
        /// Sets the <see cref="Result"/> property to the specified result value, indicates that
        /// the event has been handled and returns from the function call.
        /// </summary>
        /// <param name="result">Result value.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="result" /> is <see langword="null"/>.</para>
        /// </exception>
        public void HandleAndReturn([NotNull] UAStatusCode result)
        {
            Always.RequiresNotNull(result, nameof(result));

            // Result is set before Handled, as in the read event.
            Result = result;
            Handled = true;
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks>
        /// <para>Implicit usage. If you need to suppress ReSharper warning for non-use, make this attribute conditional
        /// to any custom symbol, for example <c>[UsedImplicitly(Conditional = "JETBRAINS_ANNOTATIONS")]</c>.</para>
        /// </remarks>
        public override string ToString()
        {
            return $"{base.ToString()}: {AttributeData}";
        }

        /// <summary>Object invariant checks.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(AttributeData != null);
            Debug.Assert(Result != null);
        }

        /// <summary>
        /// The field has no initializer, so every constructor must assign it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAAttributeData _attributeData;

        /// <summary>
        /// The result defaults to good severity through an implicit conversion, so an unhandled
        /// write reports success unless a handler changes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAStatusCode _result = UASeverity.GoodOrSuccess;
    }
}
