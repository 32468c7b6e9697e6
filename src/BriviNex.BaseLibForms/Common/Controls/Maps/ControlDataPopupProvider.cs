/*
 * Adapts a popup provider to the presentation-provider interface by forwarding every show and hide
 * call unchanged to the wrapped popup provider.
 */
using System;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common.Controls.Maps
{
    /// <summary>
    /// Provides info tips or tool tips for any <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    internal class ControlDataPopupProvider<TData> : IControlDataPresentationProvider<TData>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlDataPopupProvider([NotNull] IPopupProvider<TData> popupProvider)
        {
            // Stored as given with no null check, so a null provider surfaces only on the first
            // ShowData or HideData call.
            _popupProvider = popupProvider;
        }


        public void ShowData(IControlArea controlArea, Func<TData> dataProvider)
        {
            // The data delegate is passed through unevaluated, so the popup provider decides when
            // the data is computed.
            _popupProvider.ShowPopup(controlArea, dataProvider);
        }


        public void HideData(IControlArea controlArea)
        {
            _popupProvider.HidePopup(controlArea);
        }

        [NotNull] private readonly IPopupProvider<TData> _popupProvider;
    }
}
