using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Indicates an usage scenario and an explicit trait of the target.
    /// </summary>
    [ComVisible(false)]
    public enum ComInterfaceKind
    {
        /// <summary>
        /// Interface is not associated with any class.
        /// </summary>
        None = 0,

        /// <summary>
        /// Interface registered as Object.
        /// </summary>
        Object = 1,

        /// <summary>
        /// Interface registered as Events.
        /// </summary>
        Events = 2,

        /// <summary>
        /// Interface registered as Collection.
        /// </summary>
        Collection = 3,

        /// <summary>
        /// Interface registered as Keyed Collection.
        /// </summary>
        KeyedCollection = 4,

        /// <summary>
        /// Interface registered as Dictionary.
        /// </summary>
        Dictionary = 5,

        /// <summary>
        /// Interface registered as Set.
        /// </summary>
        Set = 6,
    }
}
