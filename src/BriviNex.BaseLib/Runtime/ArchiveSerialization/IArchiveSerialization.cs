namespace BriviNex.BaseLib.Runtime.ArchiveSerialization
{

/// <summary>
/// Defines the API of a serializable object that can serialize/unserialize objects to/from Archive.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IArchiveSerialization
    {

        /// <summary>
        /// Serializes the current object to/from Archive object.
        /// </summary>
        /// <param name="ar">The Archive object.</param>

        void  Serialize([global::JetBrains.Annotations.NotNullAttribute] Archive  ar);
        
    }
}
