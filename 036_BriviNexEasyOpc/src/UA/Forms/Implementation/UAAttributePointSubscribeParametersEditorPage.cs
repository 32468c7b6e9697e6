/*
 * Moves the monitoring settings of a UA attribute point subscribe parameters object into an
 * editing control and back. The constructor keeps the parameters object. CreateControl builds the
 * control, GetData copies the sampling interval and any data change filter into it, and SetData
 * writes the control's state back into the same object. Both GetData and SetData cast their
 * argument to UAAttributePointSubscribeParametersControl, so they must be given a control that
 * CreateControl returned. Whether the data change filter check box is ticked stands for whether a
 * filter exists at all.
 */
using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.UA.Connectivity;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Editor page of a .<see cref="UAAttributePointSubscribeParameters"/> to be able to be edited in a property grid.
    /// </summary>
    internal class UAAttributePointSubscribeParametersEditorPage : IEditorPage
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        public
        UAAttributePointSubscribeParametersEditorPage([NotNull] UAAttributePointSubscribeParameters parameters)
        {
            // GetData reads from this object and SetData writes into it, so both work on the
            // instance passed here.
            Parameters = parameters;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        [NotNull]
        public UAAttributePointSubscribeParameters Parameters { get; }

        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The created <see cref="UserControl"/>.</returns>
        public Control CreateControl(bool isReadOnly)
        {
            if (isReadOnly)
                throw new NotImplementedException();

            return new UAAttributePointSubscribeParametersControl();
        }

        /// <summary>
        /// Copies the data from the underlying <see cref="UAAttributePointSubscribeParameters"/> to the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void GetData(Control control)
        {
            UAAttributePointSubscribeParametersControl control_ =
                (UAAttributePointSubscribeParametersControl) control;

            // The sampling interval is copied as is into the integer input.
            control_.samplingIntervalInput.Int32Value = Parameters.MonitoringParameters.SamplingInterval;

            UADataChangeFilter dataChangeFilter = Parameters.MonitoringParameters.DataChangeFilter;
            // The check box reflects whether a filter exists. When there is none, the radio
            // buttons and deadband inputs keep whatever state the control already had.
            control_.dataChangeFilterCheckBox.Checked = (dataChangeFilter != null);
            if (dataChangeFilter != null)
            {
                // A trigger value not listed here leaves every trigger radio button unchanged.
                switch (dataChangeFilter.Trigger)
                {
                case UADataChangeTrigger.Status:
                    control_.statusRadioButton.Checked = true;
                    break;
                case UADataChangeTrigger.StatusValue:
                    control_.statusValueRadioButton.Checked = true;
                    break;
                case UADataChangeTrigger.StatusValueTimestamp:
                    control_.statusValueTimestampRadioButton.Checked = true;
                    break;
                }
                // A deadband type not listed here leaves the deadband radio buttons and value
                // inputs unchanged.
                switch (dataChangeFilter.DeadbandType)
                {
                case UADeadbandType.None:
                    control_.noneRadioButton.Checked = true;
                    break;
                case UADeadbandType.Absolute:
                    control_.absoluteRadioButton.Checked = true;
                    const double decimalMinValue = (double) decimal.MinValue;
                    const double decimalMaxValue = (double) decimal.MaxValue;
                    // The double is first clamped into decimal's range, because converting an
                    // out-of-range double to decimal throws OverflowException.
                    decimal absoluteDeadbandValue = (decimal) Math.Max(decimalMinValue, Math.Min(dataChangeFilter.DeadbandValue, decimalMaxValue));
                    // The value is then clamped into the NumericUpDown's Minimum to Maximum range,
                    // since assigning a Value outside it throws ArgumentOutOfRangeException. For
                    // example, with Maximum 100, a deadband of 250.5 shows as 100.
                    control_.absoluteDeadbandNumericUpDown.Value = Math.Max(control_.absoluteDeadbandNumericUpDown.Minimum, Math.Min(absoluteDeadbandValue, control_.absoluteDeadbandNumericUpDown.Maximum));
                    break;
                case UADeadbandType.Percent:
                    control_.percentRadioButton.Checked = true;
                    const double floatMinValue = float.MinValue;
                    const double floatMaxValue = float.MaxValue;
                    // The double is narrowed to float only after clamping to float's range.
                    float percentDeadbandValue = (float) Math.Max(floatMinValue, Math.Min(dataChangeFilter.DeadbandValue, floatMaxValue));
                    // A percent deadband is then limited to 0 through 100; for example, 150 shows
                    // as 100 and -5 shows as 0.
                    control_.percentDeadbandInput.Value = Math.Max(0, Math.Min(percentDeadbandValue, 100));
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the data from the user control to the underlying <see cref="UAAttributePointSubscribeParameters"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void SetData(Control control)
        {
            UAAttributePointSubscribeParametersControl control_ =
                (UAAttributePointSubscribeParametersControl) control;

            Parameters.MonitoringParameters.SamplingInterval = control_.samplingIntervalInput.Int32Value;
            UADataChangeFilter dataChangeFilter = null;
            if (control_.dataChangeFilterCheckBox.Checked)
            {
                // A new filter is built on each call instead of the existing one being edited. Any
                // trigger or deadband type that no radio button selects keeps the new filter's
                // default.
                dataChangeFilter = new UADataChangeFilter();
                if (control_.statusRadioButton.Checked) {
                    dataChangeFilter.Trigger = UADataChangeTrigger.Status;
                } else if (control_.statusValueRadioButton.Checked) {
                    dataChangeFilter.Trigger = UADataChangeTrigger.StatusValue;
                } else if (control_.statusValueTimestampRadioButton.Checked) {
                    dataChangeFilter.Trigger = UADataChangeTrigger.StatusValueTimestamp;
                }
                if (control_.noneRadioButton.Checked) {
                    dataChangeFilter.DeadbandType = UADeadbandType.None;
                } else if (control_.absoluteRadioButton.Checked) {
                    dataChangeFilter.DeadbandType = UADeadbandType.Absolute;
                    // NumericUpDown.Value is a decimal, so it is converted back to double for the
                    // filter.
                    dataChangeFilter.DeadbandValue = (double) control_.absoluteDeadbandNumericUpDown.Value;
                } else if (control_.percentRadioButton.Checked) {
                    dataChangeFilter.DeadbandType = UADeadbandType.Percent;
                    // For the None deadband type, DeadbandValue is never assigned and keeps its
                    // default.
                    dataChangeFilter.DeadbandValue = control_.percentDeadbandInput.Value;
                }
            }
            Parameters.MonitoringParameters.DataChangeFilter = dataChangeFilter;
        }
    }
}
