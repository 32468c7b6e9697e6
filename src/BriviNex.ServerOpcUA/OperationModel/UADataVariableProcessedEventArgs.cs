using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.NodeSpace;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// UA Data Variable processed event data - core.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    public class UADataVariableProcessedEventArgs : ProcessedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableProcessedEventArgs" /> class.
        /// </summary>
        /// <param name="serverOperationContext">The <see cref="UAServerOperationContext" /> instance containing the event data.</param>
        /// <param name="dataVariable"><see cref="UADataVariable" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="serverOperationContext" /> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="dataVariable" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableProcessedEventArgs([NotNull] UAServerOperationContext serverOperationContext,
            [NotNull] UADataVariable dataVariable)
        {
            // Both arguments are checked before anything is assigned, so a failed construction
            // never leaves a partially filled object.
            Always.RequiresNotNull(serverOperationContext, nameof(serverOperationContext));
            Always.RequiresNotNull(dataVariable, nameof(dataVariable));
            DataVariable = dataVariable;
            ServerOperationContext = serverOperationContext;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADataVariableProcessedEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="UADataVariableProcessedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null"/>.</para>
        /// </exception>
        public UADataVariableProcessedEventArgs([NotNull] UADataVariableProcessedEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // The copy shares the same variable and context instances; both properties are
            // get-only, so neither can be replaced afterwards.
            DataVariable = eventArgs.DataVariable;
            ServerOperationContext = eventArgs.ServerOperationContext;
        }

        /// <summary>
        /// Data variable.
        /// </summary>
        [NotNull]
        public UADataVariable DataVariable { get; }

        /// <summary>
        /// Server operation context.
        /// </summary>
        [NotNull]
        public UAServerOperationContext ServerOperationContext { get; }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        /// <remarks>
        /// <para>Implicit usage. If you need to suppress ReSharper warning for non-use, make this attribute conditional
        /// to any custom symbol, for example <c>[UsedImplicitly(Conditional = "JETBRAINS_ANNOTATIONS")]</c>.</para>
        /// </remarks>
        public override string ToString()
        {
            // Derived types append their details after this text.
            return $"{DataVariable}";
        }
    }
}
