namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Describes a subscription item change.
    /// </summary>
    internal enum UASubscriptionChange
    {
        /// <summary>
        /// No change in the subscription item.
        /// </summary>
        None,

        /// <summary>
        /// The subscription item has been deleted.
        /// </summary>
        DeleteItem,

        /// <summary>
		/// The subscription item has been modified.
        /// </summary>
        ModifyItem,

        /// <summary>
        /// The subscription item has been created.
        /// </summary>
        CreateItem,
    }
}
