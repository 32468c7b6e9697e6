namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Interface of an UA easy specialized client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Annotations.ExceptionContractAnnotation(true)]
    public interface IEasyUASpecializedClient : System.IDisposable, System.IServiceProvider
    {
        /// <summary>
        /// Gets a value indicating whether this specialized client has been derived from an OPC UA client object.
        /// </summary>
        /// <value>True for a derived specialized client, false otherwise.</value>
        [System.ComponentModel.Description(@"Determines whether this specialized client has been derived from an OPC UA client object.")]
        [BaseLib.Annotations.ThrowsNothing]
        bool IsDerived { [BaseLib.Annotations.ThrowsNothing] get; }

        /// <summary>
        /// Returns the <see cref="IEasyUAClient"/> interface implemented by this object.
        /// </summary>
        /// <returns>
        /// A reference to an <see cref="IEasyUAClient"/> interface implemented by this object.
        /// </returns>
        /// <exception cref="System.NotSupportedException">
        /// This specialized client has not been derived from a UA client.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.NotSupportedException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.IEasyUAClient AsClient();
    }
};
