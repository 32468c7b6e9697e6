using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.NodeSpace;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Data variable conversion error event data - core.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    public class UADataVariableConversionErrorEventArgs : UADataVariableProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableConversionErrorEventArgs" /> class.
        /// </summary>
        /// <param name="serverOperationContext">The <see cref="UAServerOperationContext" /> instance containing the event data.</param>
        /// <param name="dataVariable"><see cref="UADataVariable" /> instance containing the event data.</param>
        /// <param name="action"><see cref="UADataVariableConversionAction" /> value.</param>
        /// <param name="serviceResult"><see cref="UAServiceResult" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="serverOperationContext" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataVariable" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serviceResult" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableConversionErrorEventArgs([NotNull] UAServerOperationContext serverOperationContext,
            [NotNull] UADataVariable dataVariable, UADataVariableConversionAction action, [NotNull] UAServiceResult serviceResult)
            : base(serverOperationContext.PassThroughNonNull(nameof(serverOperationContext)),
                dataVariable.PassThroughNonNull(nameof(dataVariable)))
        {
            // The base constructor checks the context and the variable, so only the service result
            // remains to validate.
            Always.RequiresNotNull(serviceResult, nameof(serviceResult));

            Action = action;
            _serviceResult = serviceResult;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableConversionErrorEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="UADataVariableConversionErrorEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableConversionErrorEventArgs([NotNull] UADataVariableConversionErrorEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            Action = eventArgs.Action;
            // The copy gets its own service result, so changes made to one event's result do not
            // affect the other.
            _serviceResult = new UAServiceResult(eventArgs.ServiceResult);
        }

        /// <summary>
        /// Action
        /// </summary>
        public UADataVariableConversionAction Action { get; set; }

        /// <summary>
        /// Service result.
        /// </summary>
        [Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public UAServiceResult ServiceResult
        {
            get
            {
                return _serviceResult;
            }
            set
            {
                // A null assignment throws, so ToString can dereference the service result without
                // checking it.
                _serviceResult = value.PassThroughNonNull(nameof(value));
            }
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks>
        /// <para>Implicit usage. If you need to suppress ReSharper warning for non-use, make this attribute conditional
        /// to any custom symbol, for example <c>[UsedImplicitly(Conditional = "JETBRAINS_ANNOTATIONS")]</c>.</para>
        /// </remarks>
        public override string ToString()
        {
            // Only the first line of the result text is shown, with an omission indicator when
            // more follows, so the output stays one line.
            return $"{base.ToString()}: {Action} => {ServiceResult.Text.FirstLineWithOmissionIndicator()}";
        }

        /// <summary>Object invariant checks.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(ServiceResult != null);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAServiceResult _serviceResult;
    }
}
