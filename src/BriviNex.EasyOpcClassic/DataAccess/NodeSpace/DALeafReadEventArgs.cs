using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace;

/// <summary>
/// Class to be used for EventArgs in simple leaf read operations.
/// </summary>
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class DALeafReadEventArgs : ProcessedEventArgs
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public DALeafReadEventArgs() : this(DAVtq.Null, 0)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="other">Instance to be copied.</param>
    public DALeafReadEventArgs([NotNull] DALeafReadEventArgs other)
        : base(Always.PassThroughNonNull(other, nameof(other)))
    {
        // Scalar properties
        this.ErrorCode = other.ErrorCode;

        // Object properties, using setters to pass through validation
        this.Vtq = other.Vtq;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public DALeafReadEventArgs([NotNull] DAVtq vtq, int errorCode)
    {
        // Checked here so a null VTQ is reported under this parameter's name before the setter
        // runs.
        Always.RequiresNotNull(vtq, nameof(vtq));

        // Object properties, using setters to pass through validation
        this.Vtq = vtq;

        // Scalar properties
        this.ErrorCode = errorCode;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the <see cref="DAVtq"/> used by event.
    /// </summary>
    [InvalidValueAttribute(null, typeof(ArgumentNullException))]
    [NotNull]
    public DAVtq Vtq
    {
        // The setter never stores null, so the getter returns a non-null VTQ once constructed.
        get => this._vtq;
        set
        {
            // Null is rejected before the virtual hook, so an override always receives a non-null
            // VTQ.
            Always.RequiresNotNull(value, nameof(value));
            // Runs before the assignment, so a throwing validator keeps the previous VTQ.
            this.ValidateVtq(value);
            this._vtq = value;
        }
    }

    /// <summary>
    /// Gets or sets the error code.
    /// </summary>
    public int ErrorCode { get; set; }

    #endregion

    #region Protected methods

    /// <summary>
    /// Validates the property value.
    /// </summary>
    /// <param name="vtq">The property value to be validated.</param>
    protected virtual void ValidateVtq([NotNull] DAVtq vtq)
    {
        // Repeats the setter's check so an override calling the base keeps the rule.
        Always.RequiresNotNull(vtq, nameof(vtq));
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Kept empty: no rule beyond the non-null VTQ is enforced.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Assigned only through the Vtq setter, which every constructor calls.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private DAVtq _vtq;

    #endregion
}
