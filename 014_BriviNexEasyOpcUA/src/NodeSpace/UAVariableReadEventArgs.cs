using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// <see cref="T:BriviNex.BaseLib.Widgets.ProcessedEventArgs" /> with UAAttribute data.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAVariableReadEventArgs : ProcessedEventArgs
{
    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public UAVariableReadEventArgs() : this(UAAttributeData.Null, 0)
    {
    }

    /// <summary>
    /// Constructor with initial attribute data and error code.
    /// </summary>
    /// <param name="attributeData">The read attribute data.</param>
    /// <param name="errorCode">The error code associated with this read.</param>
    public UAVariableReadEventArgs([NotNull] UAAttributeData attributeData, int errorCode)
    {
        // Assigned through the property so that a derived class's CheckAttributeData override sees
        // the constructor value too.
        AttributeData = attributeData;
        // Zero is the value the default constructor passes.
        ErrorCode = errorCode;
    }
    #endregion

    #region Public properties
    /// <summary>
    /// UAAttribute data of the UA Variable that was read.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAAttributeData AttributeData
    {
        get => _attributeData;
        // The value is checked before it is stored, so a rejected value leaves the previous data
        // in place.
        set
        {
            CheckAttributeData(value);
            _attributeData = value;
        }
    }

    /// <summary>
    /// Error code of the read operation.
    /// </summary>
    public int ErrorCode { get; set; }
    #endregion

    #region Check methods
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
