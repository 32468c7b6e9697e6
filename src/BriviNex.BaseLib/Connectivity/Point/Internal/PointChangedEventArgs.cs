using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{
/// <summary>
/// The <strong>PointChanged</strong> event argument for addressing hierarchies.
/// </summary>
/// <typeparam name="TPoint">
/// Type of the point.
/// </typeparam>
/// <typeparam name="TParameters">
/// Type of the point parameters.
/// </typeparam>
/// <typeparam name="TArguments">
/// Type of the point arguments.
/// </typeparam>
/// <remarks>
/// Library developers are encouraged to restate and augment this type with <strong>public</strong>
/// generic or non-generic types of their choice.
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class PointChangedEventArgs<TPoint, TParameters, TArguments> : EventArgs
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public PointChangedEventArgs([CanBeNull] object state,
        [NotNull] TPoint point, [NotNull] TParameters parameters, [NotNull] TArguments arguments)
    {
        // All three of point, parameters and arguments are rejected when null, but state is not,
        // so handlers must expect a null State and nothing else null.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Assignment follows every check, so a failed check leaves no half-built instance to be
        // seen.
        this.Arguments = arguments;
        this.Parameters = parameters;
        this.Point = point;
        this.State = state;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Parameters and State are left out of the text, so two events differing only in those
        // print the same.
        return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, {1}", this.Point, this.Arguments);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// The point arguments.
    /// <note type="caution">
    /// Each call to <strong>Subscribe</strong> gets its own arguments object. Therefore, if you
    /// subscribed more times, you will get multiple <strong>PointChanged</strong> events, and you
    /// will need to distinguish between them based on their arguments.
    /// </note>
    /// </summary>
    [NotNull]
    public TArguments Arguments { get; }

    /// <summary>
    /// The point parameters.
    /// </summary>
    [NotNull]
    public TParameters Parameters { get; }

    /// <summary>
    /// The point.
    /// </summary>
    [NotNull]
    public TPoint Point { get; }

    /// <summary>
    /// The state object.
    /// </summary>
    [CanBeNull]
    public object State { get; private set; }
    #endregion
}
}
