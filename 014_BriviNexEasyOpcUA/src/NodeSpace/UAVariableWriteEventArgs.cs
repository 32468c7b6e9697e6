using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// Event data for a UA value write operation.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAVariableWriteEventArgs : ProcessedEventArgs
{
    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public UAVariableWriteEventArgs()
    : this((object)null, 0)
    {
    }

    /// <summary>
    /// Constructor with attribute data.
    /// </summary>
    /// <param name="attributeData">The attribute data being written</param>
    /// <param name="sourceTimestampPresent">Whether <see cref="P:BriviNex.EasyOpc.UA.UAAttributeData.SourceTimestamp"/> is present in <paramref name="attributeData"/>.</param>
    /// <param name="serverTimestampPresent">Whether <see cref="P:BriviNex.EasyOpc.UA.UAAttributeData.ServerTimestamp"/> is present in <paramref name="attributeData"/>.</param>
    /// <param name="statusCodePresent">Whether <see cref="P:BriviNex.EasyOpc.UA.UAAttributeData.StatusCode"/> is present in <paramref name="attributeData"/>.</param>
    /// <param name="errorCode">The error code associated with this write.</param>
    public UAVariableWriteEventArgs([NotNull] UAAttributeData attributeData, bool sourceTimestampPresent, bool serverTimestampPresent,
        bool statusCodePresent, int errorCode)
    {
        // Goes through the property setter, so CheckAttributeData applies to constructor input as
        // well.
        AttributeData = attributeData;
        // The three flags are stored exactly as passed and are not checked against the attribute
        // data.
        ServerTimestampPresent = serverTimestampPresent;
        SourceTimestampPresent = sourceTimestampPresent;
        StatusCodePresent = statusCodePresent;

        // Zero is the value the default constructor passes.
        ErrorCode = errorCode;
    }

    /// <summary>
    /// Constructor with value.
    /// </summary>
    /// <param name="value">The value being written</param>
    /// <param name="errorCode">The error code associated with this write.</param>
    public UAVariableWriteEventArgs([CanBeNull] object value, int errorCode)
        : this(new UAAttributeData(value), false, false, false, errorCode)
    {
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Error code of the write operation.
    /// </summary>
    public int ErrorCode { get; set; }

    /// <summary>
    /// Whether the <see cref="StatusCode"/> property has meaningful value.
    /// </summary>
    public bool StatusCodePresent { get; set; }

    /// <summary>
    /// Whether the <see cref="ServerTimestamp"/> property has meaningful value.
    /// </summary>
    public bool ServerTimestampPresent { get; set; }

    /// <summary>
    /// Whether the <see cref="SourceTimestamp"/> property has meaningful value.
    /// </summary>
    public bool SourceTimestampPresent { get; set; }

    /// <summary>
    /// UAAttribute data being written.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAAttributeData AttributeData
    {
        get => _attributeData;
        set
        {
            // The check runs before the store, so if the check throws, the old attribute data is
            // kept.
            CheckAttributeData(value);
            _attributeData = value;
        }
    }

    /// <summary>
    /// Performs checking of the <paramref name="attributeData"/> value.
    /// </summary>
    /// <param name="attributeData">The value to be checked.</param>
    protected virtual void CheckAttributeData([NotNull] UAAttributeData attributeData)
    {
    }
    #endregion

    #region Private fields
    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UAAttributeData _attributeData;
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
