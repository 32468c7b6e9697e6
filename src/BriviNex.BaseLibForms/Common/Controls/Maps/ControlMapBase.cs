using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common.Controls.Maps
{
    /// <summary>
    /// Represents a map of rectangles with corresponding data associated with a control.
    /// </summary>
    internal abstract class ControlMapBase
    {
        /// <summary>
        /// Tells the map that mouse entered the specified area.
        /// </summary>
        /// <param name="area"></param>
        public abstract void Enter([NotNull] RectangleCollection area);


        /// <summary>
        /// Tells the map that mouse left the specified area.
        /// </summary>
        /// <param name="area"></param>
        public abstract void Leave([NotNull] RectangleCollection area);
    }
}
