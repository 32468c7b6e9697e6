using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions
{
    /// <summary>
    /// Extends <see cref="IEasyUAClient"/> with methods that do not necessarily need a native value conversion.
    /// </summary>
    [ComVisible(false)]
    // This class is extending the API in the same static way as in .NET extensions.
    public static class IEasyUAClientExtension
    {
        #region Methods

        /// <summary>
        /// Acknowledges a condition identified by given node and its event id.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="comment">The user comment associated with the acknowledgement.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void Acknowledge([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor, [NotNull] byte[] eventId, [NotNull] string comment)
        {
            // Every argument is checked for null before anything else runs, and an empty event id
            // or an empty comment still passes, since only null is rejected.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            ContractUtils.RequiresNotNull(eventId, nameof(eventId));
            // The comment is checked only for null, so an empty string is a valid acknowledgement
            // comment.
            ContractUtils.RequiresNotNull(comment, nameof(comment));
        }

        /// <summary>
        /// Adds a comment to the event indicated by the event id.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="comment">The user comment to be added.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void AddComment([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor, [NotNull] byte[] eventId, [NotNull] string comment)
        {
            // Same null rules as Acknowledge; an empty event id array and an empty comment both
            // pass.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            ContractUtils.RequiresNotNull(eventId, nameof(eventId));
            ContractUtils.RequiresNotNull(comment, nameof(comment));
        }

        /// <summary>
        /// Confirms an earlier acknowledgement of a condition identified by given node and its event id.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="comment">The user comment associated with the confirmation.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void Confirm([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor, [NotNull] byte[] eventId, [NotNull] string comment)
        {
            // Confirm takes the same five arguments as Acknowledge and applies the same null
            // checks in the same order.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
            ContractUtils.RequiresNotNull(eventId, nameof(eventId));
            ContractUtils.RequiresNotNull(comment, nameof(comment));
        }

        /// <summary>
        /// Disables given condition identified by given node.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void Disable([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            // Disable and Enable check only the client, endpoint and node, since they carry no
            // event id or comment.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        }

        /// <summary>
        /// Enables given condition identified by given node.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void Enable([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            // Same three null checks as Disable.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        }

        /// <summary>
        /// Shelves the condition by one-shot shelving.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void OneShotShelve([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            // One-shot shelving takes no duration, so only the three references are checked.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        }

        /// <summary>
        /// Responds to a dialog condition.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectNodeDescriptor">Descriptor of the object node the method will be called on. This should be the containing node (e.g. ref. to server object) of the dialog condition identified by event.</param>
        /// <param name="selectedResponse">Index of the selected response.</param>
        public static void Respond([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectNodeDescriptor, int selectedResponse)
        {
            // The response index is a value type and is not range-checked here, so zero and
            // negative values pass this contract.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // This node is the object that contains the dialog condition, not the condition
            // itself, which is why it is named differently from the other methods.
            ContractUtils.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
        }

        /// <summary>
        /// Shelves the condition by timed shelving.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        /// <param name="shelvingTime">The minimum time, in milliseconds shall be before the condition can be unshelved.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        public static void TimedShelve([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor, double shelvingTime)
        {
            // The shelving time is a double and is not checked here, so zero, negative, infinite
            // and NaN values all pass this contract.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        }

        /// <summary>
        /// Unshelves the condition.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="objectOrConditionNodeDescriptor">Descriptor of the object or condition object node the method will be called on.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "objectOr")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unshelve")]
        public static void Unshelve([NotNull] this IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectOrConditionNodeDescriptor)
        {
            // Same three null checks as Disable.
            ContractUtils.RequiresNotNull(client, nameof(client));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(objectOrConditionNodeDescriptor, nameof(objectOrConditionNodeDescriptor));
        }

        #endregion
    }
}
