using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class DataEventArgs<TData>

    /// <summary>
    /// Provides information to the client about a target event that has occured.
    /// </summary>
    /// <typeparam name="TData">The type of the data value.</typeparam>
    [ComVisible(false)]
    public class DataEventArgs<TData> : DataEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The <see cref="Data"/> property value.</param>
        /// <param name="targetObject">The <see cref="DataEventArgs.TargetObject"/> property value.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public DataEventArgs([CanBeNull] TData data, [CanBeNull] object? targetObject)
            : base(data, targetObject)
        {
        }

        /// <summary>
        /// The event data value.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new TData Data => base.Data == null ? default(TData)! : (TData) base.Data;
    }
    #endregion
}
