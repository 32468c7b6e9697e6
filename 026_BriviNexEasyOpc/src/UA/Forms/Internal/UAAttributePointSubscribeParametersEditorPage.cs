using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.UA.Connectivity;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Contracts

using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion
#region Internal summary

/// <summary>
/// Represents an editor page for editing <see cref="UAAttributePointSubscribeParameters" />.
/// </summary>

#endregion
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class UAAttributePointSubscribeParametersEditorPage: IEditorPage
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parameters">
    /// Parameters that the editor page is for.
    /// </param>

    public UAAttributePointSubscribeParametersEditorPage([NotNull] UAAttributePointSubscribeParameters parameters)
    {
        // Rejecting null here keeps the invariant at the end of the class true from construction.
        // Parameters has a private setter and is assigned only here.
        ContractUtils.RequiresNotNull(parameters, "parameters");

        this.Parameters = parameters;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Parameters that the editor page is for/
    /// </summary>
    /// <value>
    /// The property value.
    /// </value>

    [NotNull]
    public UAAttributePointSubscribeParameters Parameters { get; private set; }

    #endregion

    #region Public methods

    #region CreateControl

    /// <summary>
    /// Creates the control for use in the editor.
    /// </summary>
    /// <returns>
    /// The created control.
    /// </returns>

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public Control CreateControl()
    {
        // Each call returns a new control that the caller owns and must dispose. CA2000 is
        // suppressed because the control leaves this method.
        var control = new UAAttributePointSubscribeParametersControl();
        return control;
    }
    #endregion

    #region GetData

    /// <summary>
    /// Puts the parameters into the specified control.
    /// </summary>
    /// <param name="control">
    /// Control that have been created by <see cref="CreateControl"/>.
    /// </param>

    public void GetData(Control control)
    {
        // Throws InvalidCastException for any control not made by CreateControl. A null control
        // passes the cast and fails on the next line.
        var parametersControl = (UAAttributePointSubscribeParametersControl)control;
        // Despite its name, GetData copies from Parameters into the control. The sampling interval
        // is transferred through the control's Int32Value.
        parametersControl.samplingIntervalInput.Int32Value = this.Parameters.MonitoringParameters.SamplingInterval;
    }
    #endregion

    #region SetData

    /// <summary>
    /// Takes the parameters from the specified control.
    /// </summary>
    /// <param name="control">
    /// Control that have been created by <see cref="CreateControl"/>.
    /// </param>

    public void SetData(Control control)
    {
        // Same cast rule as GetData: only controls from CreateControl are accepted.
        var parametersControl = (UAAttributePointSubscribeParametersControl)control;
        // Writes into the existing MonitoringParameters object, so Parameters is changed in place
        // rather than replaced.
        this.Parameters.MonitoringParameters.SamplingInterval = parametersControl.samplingIntervalInput.Int32Value;

    }
    #endregion

    #endregion
    #region Contracts

    /// <summary>
    /// Object invariant.
    /// </summary>

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // Holds because Parameters is set once from a checked argument and has only a private
        // setter.
        Contract.Invariant(this.Parameters != null);
    }
    #endregion
}
}
