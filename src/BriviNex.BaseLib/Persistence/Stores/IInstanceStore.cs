namespace BriviNex.BaseLib.Persistence.Stores
{

/// <summary>
/// Defines the API of an store for instances.
/// </summary>
/// <remarks>
/// <para>Instance stores provide dynamic facility for storing and viewing named instances. See the documentation for <tt>CInstanceStore</tt> class for further information.</para>
/// </remarks>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
    public interface IInstanceStore
    {
        /// <summary>
        /// Gets the type of the instance object.
        /// </summary>
        /// <param name="instanceName">
        /// The symbolic name of the instance to be checked for.
        /// </param>
        /// <returns>
        /// The type of the instance object.
        /// </returns>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        global::System.Type  GetInstanceType([global::JetBrains.Annotations.NotNullAttribute] string  instanceName);
        /// <summary>
        /// Determines whether an instance with given name exists in the store.
        /// </summary>
        /// <param name="instanceName">
        /// The symbolic name of the instance to be checked for.
        /// </param>
        /// <returns>True if the instance was found, false otherwise.</returns>

        bool  InstanceExists([global::JetBrains.Annotations.NotNullAttribute] string  instanceName);
        /// <summary>
        /// Loads the instance with given name.
        /// </summary>
        /// <param name="instanceName">
        /// The symbolic name of the instance to be loaded.
        /// </param>
        /// <returns>
        /// The instance object if it was already associated with the name or null reference if no instance was found with given name.
        /// </returns>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        object  LoadInstance([global::JetBrains.Annotations.NotNullAttribute] string  instanceName);
        /// <summary>
        /// Lists all instances in the store.
        /// </summary>
        /// <returns>An enumeration of all instance names in the store.</returns>

        [global::JetBrains.Annotations.NotNullAttribute]
        System.Collections.Generic.IEnumerable<string>  ListInstances();
        /// <summary>
        /// Removes an instance (saved under given name) from the store.
        /// </summary>
        /// <param name="instanceName">The symbolic name of the instance to be removed from the store.</param>

        void  RemoveInstance([global::JetBrains.Annotations.NotNullAttribute] string  instanceName);
        /// <summary>
        /// Saves the instance with given name.
        /// </summary>
        /// <param name="instanceName">
        /// The symbolic name of the instance to be saved.
        /// </param>
        /// <param name="instance">
        /// The instance object to be saved.
        /// </param>

        void  SaveInstance([global::JetBrains.Annotations.NotNullAttribute] string  instanceName, [global::JetBrains.Annotations.CanBeNullAttribute] object  instance);
    }
}
