using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;

#region Used namespaces

#endregion

namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Declarations

    /// <summary>
    /// Specifies a kind of browse control.
    /// </summary>
    [ComVisible(false)]
    [DesignableAttribute]
    public enum BrowseControlKind
    {
        /// <summary>
        /// Tree and list.
        /// </summary>
        TreeAndList,

        /// <summary>
        /// Tree.
        /// </summary>
        Tree,

        /// <summary>
        /// List.
        /// </summary>
        List,
    }

    #endregion
}
