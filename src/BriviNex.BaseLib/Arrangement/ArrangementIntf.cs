using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Arrangement
{
    #region C# only

    #region IArrangePipeline<TJoin>

    // Not for COM.
    /// <summary>
    /// A pipeline to be used in alignment of values.
    /// </summary>
    /// <typeparam name="TJoin">
    /// The type of the data being processed.
    /// </typeparam>
    [ComVisible(false)]
    public interface IArrangePipeline<TJoin>
    {
        /// <summary>
        /// Adds a new segment to the pipeline.
        /// </summary>
        /// <param name="createSegmentFunction">
        /// Creates the new segment. The function reference is kept in the pipeline and may be called repeatedly
        /// until the pipeline is reconstructed.
        /// </param>
        void AddSegment([NotNull] Func<TJoin, TJoin> createSegmentFunction);
    }

    #endregion

    #region IQueryTraits

    // Not for COM
    /// <summary>
    /// An object that allows you check whether it has a specified trait.
    /// </summary>
    [ComVisible(false)]
    public interface IQueryTraits
    {
        /// <summary>
        /// Determines whether the value has the specified trait.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        bool HasTrait([NotNull] object trait);
    }

    #endregion

    #endregion
}
