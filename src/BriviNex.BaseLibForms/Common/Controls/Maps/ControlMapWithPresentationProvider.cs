using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common.Controls.Maps
{
    /// <summary>
    /// Represents a map of rectangles with corresponding data associated with a control.
    /// </summary>
    internal class ControlMapWithPresentationProvider<TData> : ControlMapBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="control"></param>
        public ControlMapWithPresentationProvider([NotNull] Control control, [NotNull] TData data,
            [NotNull] IControlDataPresentationProvider<TData> presentationProvider)
        {
            // One area object is reused for every enter and leave, and its rectangles are swapped
            // in place.
            _controlArea = new ControlArea(control);
            _presentationProvider = presentationProvider;
            _data = data;
        }


        public override void Enter(RectangleCollection area)
        {
            // The area is set before ShowData so the provider sees the rectangles just entered,
            // not the previous ones.
            _controlArea.SetArea(area);
            // The lambda captures the field, so the provider always receives the data given to the
            // constructor.
            _presentationProvider.ShowData(_controlArea, () => _data);
        }


        /// <summary>
        /// Tells the map that mouse left the specified area.
        /// </summary>
        /// <param name="area"></param>
        public override void Leave(RectangleCollection area)
        {
            // Leave resets the area too, so HideData is told which rectangles the mouse left.
            _controlArea.SetArea(area);
            _presentationProvider.HideData(_controlArea);
        }


        private class ControlArea : IControlArea
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            public ControlArea([NotNull] Control control)
            {
                Parent = control;
            }

            /// <summary>
            /// Gets the parent <see cref="Control"/> of the area.
            /// </summary>
            /// <value>
            /// The parent control.
            /// </value>
            public Control Parent { get; }

            /// <summary>
            /// Gets the area.
            /// </summary>
            /// <value>
            /// The area.
            /// </value>
            public RectangleCollection Area
            {
                // A null area means the whole client rectangle, computed anew on each read so it
                // follows resizes.
                get
                {
                    // return _area not being null or the whole parent's client area
                    return _area ?? new RectangleCollection(Parent.ClientRectangle);
                }
            }

            public void SetArea([CanBeNull] RectangleCollection area)
            {
                // Null is accepted and makes Area fall back to the parent's client rectangle.
                _area = area;
            }

            /// <summary>
            ///  ToString.
            /// </summary>
            [MustUseReturnValue, NotNull]
            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} in {1}", Area, Parent);
            }

            [CanBeNull] private RectangleCollection _area;
        }

        [NotNull] private readonly IControlDataPresentationProvider<TData> _presentationProvider;
        [NotNull] private readonly ControlArea _controlArea;
        [NotNull] private readonly TData _data;
    }
}
