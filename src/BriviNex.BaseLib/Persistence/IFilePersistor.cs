namespace BriviNex.BaseLib.Persistence
{
/// <summary>
/// Defines the API of an object that can persist another object to a file.
/// </summary>
[global::BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(true)]
[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
public interface IFilePersistor
{
    /// <summary>
    /// Loads the stored from the file that contains it.
    /// </summary>
    /// <param name="fileName">The file name of the file holding the information.</param>
    /// <returns>
    /// Null if the reconstruction was successful, otherwise an Exception object describing the error.
    /// </returns>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The fileName argument is a null reference.</para>
    /// </exception>
    [global::JetBrains.Annotations.CanBeNullAttribute]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    System.Exception  LoadFrom([global::JetBrains.Annotations.NotNullAttribute] string  fileName);
    /// <summary>
    /// Saves the object to the file.
    /// </summary>
    /// <param name="fileName">The file name of the file to save the information to.</param>
    /// <returns>
    /// Null if the save was successful, otherwise an Exception object describing the error.
    /// </returns>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The fileName argument is a null reference.</para>
    /// </exception>
    [global::JetBrains.Annotations.CanBeNullAttribute]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    System.Exception  SaveTo([global::JetBrains.Annotations.NotNullAttribute] string  fileName);
}
}
