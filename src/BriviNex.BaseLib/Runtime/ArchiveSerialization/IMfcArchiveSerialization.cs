namespace BriviNex.BaseLib.Runtime.ArchiveSerialization
{

/// <summary>
/// Defines the API of a serializable object that can serialize/unserialize objects to/from MfcArchive.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IMfcArchiveSerialization
    {

        /// <summary>
        /// Serializes the current object to/from MfcArchive object.
        /// </summary>
        /// <param name="ar">The MfcArchive object.</param>
        /// <exception cref="System.ArgumentNullException">ar is a null reference.</exception>
        /// <exception cref="System.IO.IOException">A general I/O error.</exception>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.IO.IOException))]
        void  Serialize([global::JetBrains.Annotations.NotNullAttribute] MfcArchive  ar);
    }
}
