namespace BriviNex.BaseLib.Persistence
{

/// <summary>
/// Defines the access to a persistor that can persist current object to a stream.
/// </summary>
/// <seealso cref='BriviNex.BaseLib.Persistence.IStreamPersistor' />
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
    public interface IStreamPersistable
    {
        /// <summary>
        /// Returns a stream persistor that can persist current object.
        /// </summary>
        /// <returns>
        /// The stream persistor object.
        /// </returns>
        [global::JetBrains.Annotations.NotNullAttribute]
        BriviNex.BaseLib.Persistence.IStreamPersistor  GetStreamPersistor();
    }
}
