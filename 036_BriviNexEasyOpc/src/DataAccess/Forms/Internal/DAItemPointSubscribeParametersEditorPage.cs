namespace BriviNex.EasyOpc.DataAccess.Forms.Internal
{
    using System;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Facets;
    using BriviNex.EasyOpc.DataAccess.Connectivity;

    /// <summary>
    /// The editor page for a <see cref="DAItemPointSubscribeParameters"/>.
    /// </summary>
    internal class DAItemPointSubscribeParametersEditorPage : IEditorPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemPointSubscribeParametersEditorPage"/> class.
        /// </summary>
        /// <param name="parameters">The parameters to edit.</param>
        public DAItemPointSubscribeParametersEditorPage(
            [NotNull] DAItemPointSubscribeParameters parameters)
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
        public DAItemPointSubscribeParameters Parameters { get; private set; }

        #region IEditorPage Members

        /// <summary>
        /// Creates the user interface control.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c>, the system will create a read-only implementation only.</param>
        /// <returns>The user interface control.</returns>
        public System.Windows.Forms.Control CreateControl(bool isReadOnly)
        {
            // Only an editable control exists for this page, so asking for a read-only one throws.
            if (isReadOnly)
                throw new NotImplementedException();

            return new DAItemPointSubscribeParametersControl();
        }

        /// <summary>
        /// Gets the data from the object being edited, into the user interface control.
        /// </summary>
        /// <param name="control">The control.</param>
        public void GetData(System.Windows.Forms.Control control)
        {
            // The cast fails unless the control was made by CreateControl on this page.
            var myControl = (DAItemPointSubscribeParametersControl) control;
            myControl.requestedUpdateRateInput.Int32Value = Parameters.RequestedUpdateRate;
            // The deadband is handed to the input without clamping, so a value outside the input's
            // range is left to the input to handle.
            myControl.percentDeadbandInput.Value = Parameters.PercentDeadband;
        }

        /// <summary>
        /// Sets data from the the user interface control, back into the object being edited.
        /// </summary>
        /// <param name="control">The control.</param>
        public void SetData(System.Windows.Forms.Control control)
        {
            var myControl = (DAItemPointSubscribeParametersControl) control;
            // Both values are written back in place on the parameters object, and no range check
            // is made here.
            Parameters.RequestedUpdateRate = myControl.requestedUpdateRateInput.Int32Value;
            Parameters.PercentDeadband = myControl.percentDeadbandInput.Value;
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
