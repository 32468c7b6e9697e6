using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Facets;

using BriviNex.EasyOpc.DataAccess.Connectivity;

namespace BriviNex.EasyOpc.DataAccess.Forms.Implementation
{
    /// <summary>
    /// Editor page of a <see cref="DAItemPointSubscribeParameters"/> to be able to be edited in a property grid.
    /// </summary>
    internal class DAItemPointSubscribeParametersEditorPage: IEditorPage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        public DAItemPointSubscribeParametersEditorPage([NotNull] DAItemPointSubscribeParameters parameters)
        {
            Parameters = parameters;
        }


        /// <summary>
        /// Gets the client parameters.
        /// </summary>
        [NotNull]
        public DAItemPointSubscribeParameters Parameters { get; }


        /// <summary>
        /// Creates the user control.
        /// </summary>
        /// <returns>The created <see cref="UserControl"/>.</returns>
        public Control CreateControl(bool isReadOnly)
        {
            // Only an editable control exists for these parameters; asking for a read-only one
            // throws.
            if (isReadOnly)
                throw new NotImplementedException();

            return new DAItemPointSubscribeParametersControl();
        }



        /// <summary>
        /// Copies the data from the underlying <see cref="DAGroupParameters"/> to the <see cref="UserControl"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void GetData(Control control)
        {
            DAItemPointSubscribeParametersControl control_ = (DAItemPointSubscribeParametersControl) control;

            // The update rate passes through an Int32 input in both directions.
            control_.requestedUpdateRateInput.Int32Value = Parameters.RequestedUpdateRate;
            // The percent deadband is read directly from the parameters.
            control_.percentDeadbandInput.Value = Parameters.PercentDeadband;
        }

        /// <summary>
        /// Copies the data from the user control to the underlying <see cref="DAGroupParameters"/>.
        /// </summary>
        /// <param name="control">The user control.</param>
        public void SetData(Control control)
        {
            DAItemPointSubscribeParametersControl control_ = (DAItemPointSubscribeParametersControl) control;

            // Both values are written back without range checks; the controls alone limit what can
            // be entered.
            Parameters.RequestedUpdateRate = control_.requestedUpdateRateInput.Int32Value;
            Parameters.PercentDeadband = control_.percentDeadbandInput.Value;
        }
    }
}
