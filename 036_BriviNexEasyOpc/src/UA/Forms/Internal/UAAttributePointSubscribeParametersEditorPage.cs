/*
 * Moves an attribute subscription's monitoring settings between a parameters object and its
 * Windows Forms control. CreateControl builds an editable control, GetData copies the sampling
 * interval and the optional data change filter into it, and SetData reads the control back into
 * the same parameters object, writing to it in place. Both GetData and SetData cast their argument
 * to the control type that CreateControl returns, so the control passed in must come from
 * CreateControl.
 */
namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Facets;
    using BriviNex.EasyOpc.UA.Connectivity;

    /// <summary>
    /// The editor page for a <see cref="UAAttributePointSubscribeParameters"/>.
    /// </summary>
    internal class UAAttributePointSubscribeParametersEditorPage : IEditorPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointSubscribeParametersEditorPage"/> class.
        /// </summary>
        /// <param name="parameters">The parameters to edit.</param>
        public UAAttributePointSubscribeParametersEditorPage(
            [NotNull] UAAttributePointSubscribeParameters parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Gets the parameters being edited.
        /// </summary>
        /// <value>
        /// The parameters being edited.
        /// </value>
        [NotNull]
        public UAAttributePointSubscribeParameters Parameters { get; private set; }

        #region IEditorPage Members

        /// <summary>
        /// Creates the user interface control.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c>, the system will create a read-only implementation only.</param>
        /// <returns>The user interface control.</returns>
        public System.Windows.Forms.Control CreateControl(bool isReadOnly)
        {
            // A read-only request throws, so this page can only produce an editable control.
            if (isReadOnly)
                throw new System.NotImplementedException();

            return new UAAttributePointSubscribeParametersControl();
        }

        /// <summary>
        /// Gets the data from the object being edited, into the user interface control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void GetData(System.Windows.Forms.Control control)
        {
            var myControl = (UAAttributePointSubscribeParametersControl) control;
            myControl.samplingIntervalInput.Int32Value = Parameters.MonitoringParameters.SamplingInterval;
            UADataChangeFilter myFilter = Parameters.MonitoringParameters.DataChangeFilter;
            // The check box shows whether a filter exists. With no filter, the radio buttons and
            // deadband inputs keep whatever state the control already had.
            myControl.dataChangeFilterCheckBox.Checked = (myFilter != null);
            if (myFilter != null)
            {
                // A trigger value outside these three cases leaves every trigger radio button
                // unchanged.
                switch (myFilter.Trigger)
                {
                    case UADataChangeTrigger.Status:
                        myControl.statusRadioButton.Checked = true;
                        break;
                    case UADataChangeTrigger.StatusValue:
                        myControl.statusValueRadioButton.Checked = true;
                        break;
                    case UADataChangeTrigger.StatusValueTimestamp:
                        myControl.statusValueTimestampRadioButton.Checked = true;
                        break;
                }

                switch (myFilter.DeadbandType)
                {
                    case UADeadbandType.None:
                        myControl.noneRadioButton.Checked = true;
                        break;
                    case UADeadbandType.Absolute:
                        myControl.absoluteRadioButton.Checked = true;
                        // The deadband is a double, and converting it to decimal throws outside
                        // decimal's range, so it is clamped to that range first. It is then
                        // clamped to the up-down's Minimum and Maximum, because setting Value
                        // outside them throws. For example, 1e30 is cut to about 7.9e28 and then
                        // to the control's Maximum.
                        var myAbsoluteValue =
                            (decimal) System.Math.Max((double) decimal.MinValue,
                                System.Math.Min(myFilter.DeadbandValue, (double) decimal.MaxValue));
                        myControl.absoluteDeadbandNumericUpDown.Value =
                            System.Math.Max(myControl.absoluteDeadbandNumericUpDown.Minimum,
                                System.Math.Min(myAbsoluteValue, myControl.absoluteDeadbandNumericUpDown.Maximum));
                        break;
                    case UADeadbandType.Percent:
                        myControl.percentRadioButton.Checked = true;
                        // The value is clamped to float's range before the narrowing cast, then to
                        // 0..100 for the percent input. For example, 150 becomes 100 and -5
                        // becomes 0.
                        float myValue = (float) System.Math.Max(float.MinValue,
                            System.Math.Min(myFilter.DeadbandValue, float.MaxValue));
                        myControl.percentDeadbandInput.Value = System.Math.Max(0, System.Math.Min(myValue, 100));
                        break;
                }
            }
        }

        /// <summary>
        /// Sets data from the the user interface control, back into the object being edited.
        /// </summary>
        /// <param name="control">The control.</param>
        public void SetData(System.Windows.Forms.Control control)
        {
            var myControl = (UAAttributePointSubscribeParametersControl) control;
            Parameters.MonitoringParameters.SamplingInterval = myControl.samplingIntervalInput.Int32Value;
            // Starting from null means an unchecked box removes any existing filter instead of
            // keeping it.
            UADataChangeFilter myFilter = null;
            if (myControl.dataChangeFilterCheckBox.Checked)
            {
                // A new filter is built on every call, so anything not set below takes
                // UADataChangeFilter's own defaults rather than the previous filter's values. This
                // includes Trigger when no trigger button is checked, and DeadbandValue for the
                // None deadband type.
                myFilter = new UADataChangeFilter();
                if (myControl.statusRadioButton.Checked)
                {
                    myFilter.Trigger = UADataChangeTrigger.Status;
                }
                else if (myControl.statusValueRadioButton.Checked)
                {
                    myFilter.Trigger = UADataChangeTrigger.StatusValue;
                }
                else if (myControl.statusValueTimestampRadioButton.Checked)
                {
                    myFilter.Trigger = UADataChangeTrigger.StatusValueTimestamp;
                }
                if (myControl.noneRadioButton.Checked)
                {
                    myFilter.DeadbandType = UADeadbandType.None;
                }
                else if (myControl.absoluteRadioButton.Checked)
                {
                    myFilter.DeadbandType = UADeadbandType.Absolute;
                    // Converting decimal to double cannot overflow, but digits beyond double's
                    // precision are rounded.
                    myFilter.DeadbandValue = (double) myControl.absoluteDeadbandNumericUpDown.Value;
                }
                else if (myControl.percentRadioButton.Checked)
                {
                    myFilter.DeadbandType = UADeadbandType.Percent;
                    myFilter.DeadbandValue = myControl.percentDeadbandInput.Value;
                }
            }
            // The filter is assigned only once it is fully built, so the parameters end up with
            // either null or a complete filter.
            Parameters.MonitoringParameters.DataChangeFilter = myFilter;
        }

        #endregion

        /// <summary>
        /// Object invariant method - contains contract expressions that describe the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
