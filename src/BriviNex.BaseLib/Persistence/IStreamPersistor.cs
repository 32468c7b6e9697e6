namespace BriviNex.BaseLib.Persistence
{
/// <summary>
/// Defines the API of an object that can persist another object to a stream.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[global::BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(true)]
    public interface IStreamPersistor
    {
        /// <summary>
        /// Loads the stored state from the stream specified by a stream object.
        /// </summary>
        /// <param name="stream">The stream to load the information from.</param>
        /// <returns>
        /// Null if the reconstruction was successful, otherwise an Exception object describing the error.
        /// </returns>
        /// <exception cref='System.ArgumentNullException'>
        ///   <para>The stream argument is a null reference.</para>
        /// </exception>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        System.Exception  LoadFrom([global::JetBrains.Annotations.NotNullAttribute] System.IO.Stream  stream);
        /// <summary>
        /// Saves the stored state to the stream specified by a stream object.
        /// </summary>
        /// <param name="stream">The stream to save the information to.</param>
        /// <returns>
        /// Null if the save was successful, otherwise an Exception object describing the error.
        /// </returns>
        /// <exception cref='System.ArgumentNullException'>
        ///   <para>The stream argument is a null reference.</para>
        /// </exception>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        System.Exception  SaveTo([global::JetBrains.Annotations.NotNullAttribute] System.IO.Stream  stream);
    }
}
