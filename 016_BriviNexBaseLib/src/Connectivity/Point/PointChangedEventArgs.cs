using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point
{
    #region Class PointChangedEventArgs<TPoint, TParameters, TArguments>
    /// <summary>
    /// Provides data for <see cref="IPointChangedEvent{TPoint,TParameters,TArguments}.PointChanged" />.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PointChangedEventArgs<TPoint, TParameters, TArguments> : EventArgs
    {
        #region Constructors and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public PointChangedEventArgs([CanBeNull] object state, [NotNull] TPoint point,
            [NotNull] TParameters parameters, [NotNull] TArguments arguments)
        {
            // State is the only constructor argument allowed to be null.
            Always.RequiresNotNull(point, nameof(point));
            Always.RequiresNotNull(parameters, nameof(parameters));
            Always.RequiresNotNull(arguments, nameof(arguments));

            Arguments = arguments;
            Parameters = parameters;
            Point = point;
            // State has a private setter but is assigned only here, so all four values are fixed
            // after construction.
            State = state;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Arguments of the requested operation.
        /// May contain the data the caller has requested from the service.
        /// </summary>
        [NotNull]
        public TArguments Arguments { get; }

        /// <summary>
        /// Parameters of the requested operation.
        /// </summary>
        [NotNull]
        public TParameters Parameters { get; }

        /// <summary>
        /// Connectivity point with respect to which the event arrived.
        /// </summary>
        [NotNull]
        public TPoint Point { get; }

        /// <summary>
        /// User-defined state value or object.
        /// </summary>
        [CanBeNull]
        public object State { get; private set; }

        #endregion

        #region Public and overridden methods

        /// <summary>
        /// Returns a <see cref="String" /> that represents the current
        /// <see cref="T:System.Object" />.
        /// </summary>
        public override string ToString()
        {
            // Formatted with the current culture. State and Parameters are left out: a point
            // printing "P1" with arguments printing "42" gives "P1, 42".
            return (string.Format(CultureInfo.CurrentCulture, "{0}, {1}", Point, Arguments));
        }

        #endregion
    }
    #endregion
}
