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
/// Class to be used for EventArgs in simple leaf write operations.
/// </summary>
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class DALeafWriteEventArgs : ProcessedEventArgs
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public DALeafWriteEventArgs() : this((object?)null, 0)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="other">Instance to be copied.</param>
    public DALeafWriteEventArgs([NotNull] DALeafWriteEventArgs other)
        : base(Always.PassThroughNonNull(other, nameof(other)))
    {
        // Scalar properties
        this.ErrorCode = other.ErrorCode;
        // The copy takes over the flags along with the VTQ so they keep describing it.
        this.QualityPresent = other.QualityPresent;
        // Copied together with QualityPresent so both flags come from the same source.
        this.TimestampPresent = other.TimestampPresent;

        // Object properties, using setters to pass through validation
        this.Vtq = other.Vtq;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="vtq">A VTQ (value, timestamp, and quality) value.</param>
    /// <param name="timestampPresent">TRUE if timestamp present.</param>
    /// <param name="qualityPresent">TRUE if quality present.</param>
    /// <param name="errorCode">OPC error code of the write operation (negative even for success).</param>
    public DALeafWriteEventArgs([NotNull] DAVtq vtq, bool timestampPresent,
        bool qualityPresent, int errorCode)
    {
        // Checked here so a null VTQ is reported under this parameter's name before the setter
        // runs.
        Always.RequiresNotNull(vtq, nameof(vtq));

        // Object properties, using setters to pass through validation
        this.Vtq = vtq;

        // Scalar properties
        this.TimestampPresent = timestampPresent;
        // The two flags say which parts of the VTQ count; the value-only constructor sets both
        // false.
        this.QualityPresent = qualityPresent;
        // Stored as given; no sign or range check is made here.
        this.ErrorCode = errorCode;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">A simple value.</param>
    /// <param name="errorCode">OPC error code of the write operation (negative even for success).</param>
    public DALeafWriteEventArgs([CanBeNull] object? value, int errorCode)
        : this(new DAVtq(value), false, false, errorCode)
    {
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

    /// <summary>
    /// Gets or sets whether the quality is significant and present.
    /// </summary>
    public bool QualityPresent { get; set; }

    /// <summary>
    /// Gets or sets whether the timestamp is significant and present.
    /// </summary>
    public bool TimestampPresent { get; set; }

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
    [NotNull]
    private DAVtq _vtq;

    #endregion
}
