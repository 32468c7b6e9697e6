using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    /// <summary>
    /// Provides merging of requests with duplicate item identifiers.
    /// </summary>
    internal class RequestMergingEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// Request merging parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _parameters = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client.</param>
        public RequestMergingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
        }

        /// <summary>
        /// Request merging parameters.
        /// </summary>
        /// <value>
        /// The property value is an <see cref="object"/>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public object Parameters
        {
            // The merging parameters are stored and returned but not consulted by any method of
            // this class.
            get => _parameters;
            set => _parameters = value;
        }

        /// <summary>
        /// Gets the values of properties represented by multiple <see cref="DAPropertyIdAddress" /> objects.
        /// The objects are part of multiple <see cref="DAPropertyArguments" /> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="ValueResult" /> objects, one per each element in
        /// the <paramref name="argumentsArray" /> argument.
        /// Unless an error occurred, each <see cref="ValueResult" /> object contains
        /// the final value as well as the quality and timestamp associated with it, as
        /// provided by the OPC server.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Duplicate requests in the array are merged before reaching the inner client, and
            // results are spread back so the caller still gets one result per original element.
            return argumentsArray.MergingPerform((array) =>
            {
                return base.GetMultiplePropertyValues(array);
            });
        }

        /// <summary>
        /// Reads values represented by multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAReadItemArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="DAVtqResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="DAVtqResult"/> object contains
        /// the final value as well as the quality and timestamp associated with it, as
        /// provided by the OPC server.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Reads go through the same merging, so an item listed twice is read once and both
            // positions receive that result.
            return argumentsArray.MergingPerform((array) =>
            {
                return base.ReadMultipleItems(array);
            });
        }

        /// <summary>
        /// Writes values to multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAItemVtqArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="OperationResult"/> object signifies completion with a success code.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Writes with duplicate targets are merged before being forwarded; the returned array
            // still has one result per input element.
            return argumentsArray.MergingPerform((array) =>
            {
                return base.WriteMultipleItems(array);
            });
        }

        /// <summary>
        /// Writes item values to multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAItemVtqArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="OperationResult"/> object signifies completion with a success code.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Value-only writes are merged the same way as full writes.
            return argumentsArray.MergingPerform((array) =>
            {
                return base.WriteMultipleItemValues(array);
            });
        }

        /// <summary>
        /// Defines object invariants.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ObjectInvariant()
        {
        }
    }
}
