using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class DataEventArgs<TData, TTarget>

    /// <summary>
    /// Provides information to the client about a target event that has occured.
    /// </summary>
    /// <typeparam name="TData">The type of the data value.</typeparam>
    /// <typeparam name="TTarget">The type of the underlying object being targeted.</typeparam>
    [ComVisible(false)]
    public class DataEventArgs<TData, TTarget> : DataEventArgs<TData> where TTarget : class
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The <see cref="DataEventArgs{TData}.Data"/> property value.</param>
        /// <param name="targetObject">The <see cref="DataEventArgs.TargetObject">DataEventArgs.TargetObject</see> property value.</param>
        public DataEventArgs([CanBeNull] TData data, [CanBeNull] TTarget? targetObject)
            : base(data, targetObject)
        {
        }

        /// <summary>
        /// The object whose linked member is being accessed.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new TTarget? TargetObject => (TTarget?) base.TargetObject;
    }
    #endregion
}
