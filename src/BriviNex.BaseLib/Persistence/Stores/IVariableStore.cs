namespace BriviNex.BaseLib.Persistence.Stores
{

/// <summary>
/// Defines the API of a store for variables.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
public interface IVariableStore<TObject> :
    System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, TObject>>
{
    /// <summary>
    /// Determines whether a variable exists in the store.
    /// </summary>
    /// <param name="name">The name of the variable to check.</param>
    /// <param name="ignoreCase">True to ignore case; false to heed it.</param>
    /// <returns>True if the variable exists, otherwise false.</returns>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The name argument is a null reference.</para>
    /// </exception>
    /// <exception cref='System.ArgumentException'>
    ///   <para>The name argument is an empty string (""), or the variable could not be created with the given name.</para>
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
    bool  HasVariable([global::JetBrains.Annotations.NotNullAttribute] string  name, bool  ignoreCase);
    /// <summary>
    /// Sets a variable in the store.
    /// </summary>
    /// <param name="name">The name of the variable to set.</param>
    /// <param name="ignoreCase">True to ignore case; false to heed it.</param>
    /// <param name="obj">The object to create the variable for.</param>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The name argument is a null reference.</para>
    /// </exception>
    /// <exception cref='System.ArgumentException'>
    ///   <para>The name argument is an empty string (""), or the variable could not be created with the given name.</para>
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
    void  SetVariable([global::JetBrains.Annotations.NotNullAttribute] string  name, bool  ignoreCase, [global::JetBrains.Annotations.CanBeNullAttribute] TObject  obj);
    /// <summary>
    /// Attempts to get a variable from the store. No exception is thrown on failure.
    /// </summary>
    /// <param name="name">The name of the variable to get.</param>
    /// <param name="ignoreCase">True to ignore case; false to heed it.</param>
    /// <param name="obj">
    /// When successful, returns the object associated with the variable. This argument is passed uninitialized.
    /// </param>
    /// <returns>
    /// True if the variable exists in the store, otherwise false.
    /// </returns>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The name argument is a null reference.</para>
    /// </exception>
    /// <exception cref='System.ArgumentException'>
    ///   <para>The name argument is an empty string (""), or the variable could not be created with the given name.</para>
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
    bool  TryGetVariable([global::JetBrains.Annotations.NotNullAttribute] string  name, bool  ignoreCase, [global::JetBrains.Annotations.CanBeNullAttribute] out TObject  obj);
    /// <summary>
    /// Attempts to remove a variable from the store. No exception is thrown on failure.
    /// </summary>
    /// <param name="name">The name of the variable to remove.</param>
    /// <param name="ignoreCase">True to ignore case; false to heed it.</param>
    /// <returns>
    /// True if the variable was found in the store, otherwise false.
    /// </returns>
    /// <exception cref='System.ArgumentNullException'>
    ///   <para>The name argument is a null reference.</para>
    /// </exception>
    /// <exception cref='System.ArgumentException'>
    ///   <para>The name argument is an empty string (""), or the variable could not be created with the given name.</para>
    /// </exception>
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
    bool  TryRemoveVariable([global::JetBrains.Annotations.NotNullAttribute] string  name, bool  ignoreCase);
}
}
