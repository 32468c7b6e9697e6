/*
 * Holds a rectangle as four integer edge coordinates in a plain value type, with public fields and
 * no members of its own.
 */
namespace BriviNex.BaseLib.Forms
{
    using System.Diagnostics.CodeAnalysis;

    #region Structures

    /// <summary>
    /// Structs default to sequential layout, so reordering the fields below changes their order in
    /// memory.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    internal struct RECT
    {
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public int left;
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public int top;
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public int right;
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public int bottom;
    }
    #endregion
}
