using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    // The construction part of UABrowseControl: the arguments, their change notifications, the browse support, and the
    // refresh steps that the change handlers call.
    public sealed partial class UABrowseControl
    {
        [Throws(typeof(LicensingException))]
        private void Construct()
        {
            // Mode and the arguments must exist before the browse support is created, because its constructor
            // receives them.
            InitializeComponent();
            ResetMode();
            Inputs = UABrowseInputs.Default;
            InputsOutputs = UABrowseInputsOutputs.Default;
            Outputs = UABrowseOutputs.Default;

            Mode.PropertyChanged += ModeOnPropertyChanged;
            Inputs.PropertyChanged += InputsOnPropertyChanged;
            InputsOutputs.CurrentNodeDescriptorChanged += InputsOutputsOnCurrentNodeDescriptorChanged;
            InputsOutputs.SelectionDescriptorsChanged += InputsOutputsOnSelectionDescriptorsChanged;

            // The browse support is held in a local until the licence check passes, so a licence failure leaves it
            // unassigned, and it is disposed.
            UABrowseSupport localBrowseSupport = null;
            try
            {
                localBrowseSupport = new UABrowseSupport(LicensingContext.Empty, EasyUAClientSelector.Default, Mode, Inputs,
                    InputsOutputs);
                // Design time always forces simulation.
                localBrowseSupport.Simulated = LicenseManagerUtilities.InDesigntimeMode() || Simulated;
                Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                    "BrowsingControls",
                    "Browsing Controls license (for OPC UA) is not granted. Obtain and install proper license to resolve this error.",
                    "BriviNex.{3C7A9E52}");
            }
            catch (Exception)
            {
                localBrowseSupport?.Dispose();
                throw;
            }
            BrowseSupport = localBrowseSupport;
            base.BrowseSupport = localBrowseSupport;
        }

        /// <summary>
        /// Shows the current path again, as given by the current node descriptor.
        /// </summary>
        private void RefreshCurrentPath()
        {
            RefreshFinalCurrentPath();
        }

        /// <summary>
        /// Applies again what determines how the nodes are displayed.
        /// </summary>
        private void RefreshAppearance()
        {
            RefreshControlOptions();
            RefreshBrowsePresentation();
            RefreshNodePresentation();
            RefreshTerminalNodePlace();
        }

        /// <summary>
        /// Applies again what determines which nodes can be selected, and how many.
        /// </summary>
        private void RefreshIdentifiers()
        {
            RefreshMinimumLevel();
            RefreshMultiSelect();
            RefreshSelectableFilter();
        }
    }
}
