namespace BriviNex.BaseLib.Persistence.Stores
{

/// <summary>
/// Defines constants that determine the method to be used to copy instances.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum CloneInstanceMethod
    {
        /// <summary>
        /// No method will be used to copy instances.
        /// </summary>
        None,

        /// <summary>
        /// If an instance implements <see cref="T:ICloneable" /> interface, it will be used to copy instances.
        /// </summary>
        Cloneable,

        /// <summary>
        /// If an instance has a copy constructor, it will be used to copy instances.
        /// </summary>
        Constructor,

        /// <summary>
        /// Relies on copying by value.
        /// </summary>
        ValueType
    }
}
