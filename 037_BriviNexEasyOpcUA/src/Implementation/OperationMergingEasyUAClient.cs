using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Extensions;

// Type visibility SHALL be kept to the minimum. DO NOT CHANGE class visibility unless you really are not interested
// in the design of consistent, integrated, well-thought out, stable public interface of this product.  Instead,
// expose the features on the Easy APIs.

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// The AlleRo client with item or method reference merging features.
    /// </summary>
    [DisplayName("Operation Merging AlleRo Client")]
    internal class OperationMergingEasyUAClient : ForwardingEasyUAClient
    {
        /// <summary>
        /// Each batched operation is expected to send duplicate arguments to the inner client only
        /// once and copy the results back to every position that asked.
        /// </summary>
        public OperationMergingEasyUAClient([NotNull] IEasyUAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// Browse multiple nodes.
        /// </summary>
        public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            // Result order and length match the caller's original array, not the merged one passed
            // to the base call.
            return browseArgumentsArray.MergingPerform(array => base.BrowseMultiple(array));
        }

        /// <summary>
        /// Calls multiple methods.
        /// </summary>
        public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            return callArgumentsArray.MergingPerform(array => base.CallMultipleMethods(array));
        }

        /// <summary>
        /// Reads from multiple items.
        /// </summary>
        public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            // Merging reads is harmless because duplicate reads of the same item return the same
            // value.
            return readArgumentsArray.MergingPerform(array => base.ReadMultiple(array));
        }

        /// <summary>
        /// Writes to multiple items.
        /// </summary>
        public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            // Repeated write arguments are merged too, so identical writes in one batch reach the
            // server only once.
            return writeArgumentsArray.MergingPerform(array => base.WriteMultiple(array));
        }
    }
}
