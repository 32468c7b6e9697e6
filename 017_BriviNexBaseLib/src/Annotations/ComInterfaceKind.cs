using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Annotations
{
    #region ComInterfaceKind

    /// <summary>
    /// Specifies the kind of the designated interface for COM, as defined in Component Object Model.
    /// </summary>
    [ComVisible(false)] // Not a COM Type
    public enum ComInterfaceKind
    {
        /// <summary>
        /// No specific kind.
        /// </summary>
        None,

        /// <summary>
        /// An interface of a COM object.
        /// </summary>
        Object = 1,

        /// <summary>
        /// An event interface.
        /// </summary>
        Events,

        /// <summary>
        /// An interface of a COM collection object.
        /// </summary>
        Collection,

        /// <summary>
        /// An interface of a COM dictionary with string keys.
        /// </summary>
        KeyedCollection,

        /// <summary>
        /// An interface of a COM dictionary with arbitrary keys.
        /// </summary>
        Dictionary,

        /// <summary>
        /// An interface of a COM collection object without keys and with unique items.
        /// </summary>
        Set,

        /// <summary>
        /// An interface of a read-only COM collection object.
        /// </summary>
        ReadOnlyCollection,

        /// <summary>
        /// An interface of a read-only COM dictionary with string keys.
        /// </summary>
        ReadOnlyKeyedCollection,

        /// <summary>
        /// An interface of a read-only COM dictionary with arbitrary keys.
        /// </summary>
        ReadOnlyDictionary,

        /// <summary>
        /// An interface of a read-only COM collection object without keys and with unique items.
        /// </summary>
        ReadOnlySet,
        /// <summary>
        /// A dual interface (callable both through its v-table and through IDispatch).
        /// </summary>
        Dual,
        /// <summary>
        /// An interface excluded from the COM type library.
        /// </summary>
        Excluded,
    }

    #endregion
}
