using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Design
{
    #region Public Types

    /// <summary>
    /// Editor form for the StringSet class.
    /// </summary>
    [ComVisible(false)]
    public class StringSetEditor : HashSetEditor<string>
    {
        /// <summary>
        /// Called when an item is created.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));
            // Only string items are accepted; any other item type fails the requirement.
            Always.Requires(itemType == typeof(string), nameof(itemType));
            // Each new entry starts as an empty string, so adding a second one before renaming the
            // first gives a duplicate in the set.
            return String.Empty;
        }
    }

    #endregion
}
