using System.Windows.Forms;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

partial class UAAttributePointSubscribeParametersControl: UserControl
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributePointSubscribeParametersControl"/> class.
    /// </summary>

    public UAAttributePointSubscribeParametersControl()
    {
        // InitializeComponent creates label1, samplingIntervalInput and toolTip1. The object
        // invariant requires all three to be non-null.
        InitializeComponent();
    }

    #endregion
}
}
