/*
 * Static helper for drawing tab items and tab pages and for reading tab colors from the current
 * visual style. Each drawing overload checks its required reference arguments through
 * ContractUtils; value-type arguments such as bounds, alignment and state need no check. GetColor
 * points a per-thread VisualStyleRenderer at the normal tab-item element with the requested state
 * and then reads the color. When no renderer exists on the calling thread, it falls back to fixed
 * system colors. InitializeRenderer creates that renderer lazily and retargets it on later calls.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/*' />
    internal class TabRenderer2
    {
        /// <summary>
        /// ThreadStatic gives each thread its own renderer. A thread that has not yet called
        /// InitializeRenderer successfully sees null here, so GetColor takes its system-color
        /// fallback.
        /// </summary>
        [ThreadStatic]
        [CanBeNull]
        private static System.Windows.Forms.VisualStyles.VisualStyleRenderer _visualStyleRenderer;

        /// <summary>
        /// The private constructor blocks instantiation; every member is static.
        /// </summary>
        private TabRenderer2()
        {
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/property[@name="IsVisualStyleSupported"]/*' />
        public static bool IsVisualStyleSupported
        {
            // Tells whether visual styles are supported and enabled at the time of the call;
            // InitializeRenderer checks it before creating or retargeting a renderer.
            get { return System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported; }
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // Only the Graphics is a reference type here; bounds, alignment and state are structs
            // or enums.
            ContractUtils.RequiresNotNull(g, "g");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            ContractUtils.RequiresNotNull(g, "g");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.String,System.Drawing.Font,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [NotNull] string tabItemText,
            [NotNull] System.Drawing.Font font,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // This overload requires text and font as well as the Graphics, whereas the overloads
            // that also take an image accept null text and font.
            ContractUtils.RequiresNotNull(g, "g");
            ContractUtils.RequiresNotNull(tabItemText, "tabItemText");
            ContractUtils.RequiresNotNull(font, "font");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.String,System.Drawing.Font,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [NotNull] string tabItemText,
            [NotNull] System.Drawing.Font font,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            ContractUtils.RequiresNotNull(g, "g");
            ContractUtils.RequiresNotNull(tabItemText, "tabItemText");
            ContractUtils.RequiresNotNull(font, "font");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.String,System.Drawing.Font,System.Drawing.StringFormat,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [NotNull] string tabItemText,
            [NotNull] System.Drawing.Font font,
            [NotNull] System.Drawing.StringFormat stringFormat,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // The StringFormat is required here, unlike in the overload that also takes an image,
            // where it may be null.
            ContractUtils.RequiresNotNull(g, "g");
            ContractUtils.RequiresNotNull(tabItemText, "tabItemText");
            ContractUtils.RequiresNotNull(font, "font");
            ContractUtils.RequiresNotNull(stringFormat, "stringFormat");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.Drawing.Image,System.Drawing.Rectangle,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [NotNull] System.Drawing.Image image,
            System.Drawing.Rectangle imageRectangle,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // Here the image is required and no text is taken; the next two overloads combine text
            // and image and let both be null.
            ContractUtils.RequiresNotNull(g, "g");
            ContractUtils.RequiresNotNull(image, "image");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.String,System.Drawing.Font,System.Drawing.Image,System.Drawing.Rectangle,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [CanBeNull] string tabItemText,
            [CanBeNull] System.Drawing.Font font,
            [CanBeNull] System.Drawing.Image image,
            System.Drawing.Rectangle imageRectangle,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // Text, font and image are all nullable in this overload, so only g is checked.
            ContractUtils.RequiresNotNull(g, "g");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabItem(System.Drawing.Graphics,System.Drawing.Rectangle,System.Windows.Forms.TabAlignment,System.String,System.Drawing.Font,System.Drawing.StringFormat,System.Drawing.Image,System.Drawing.Rectangle,System.Boolean,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static void DrawTabItem(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            System.Windows.Forms.TabAlignment tabAlignment,
            [CanBeNull] string tabItemText,
            [CanBeNull] System.Drawing.Font font,
            [CanBeNull] System.Drawing.StringFormat stringFormat,
            [CanBeNull] System.Drawing.Image image,
            System.Drawing.Rectangle imageRectangle,
            bool focused,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            ContractUtils.RequiresNotNull(g, "g");
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="GetColor(System.Windows.Forms.VisualStyles.ColorProperty,System.Windows.Forms.VisualStyles.TabItemState)"]/*' />
        public static System.Drawing.Color GetColor(
            System.Windows.Forms.VisualStyles.ColorProperty prop,
            System.Windows.Forms.VisualStyles.TabItemState state)
        {
            // The element is always the normal tab item, and the caller's TabItemState replaces
            // its state as an integer. For example, TabItemState.Hot retargets the renderer to the
            // hot tab item. If visual styles are unsupported, nothing is configured.
            InitializeRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Tab.TabItem.Normal, (int) state);
            // The private overload uses this thread's renderer if one exists and otherwise falls
            // back to system colors.
            return GetColor(prop);
        }

        /// <include file='Common/TabRenderer2.xdoc' path='doc/class[@name="TabRenderer2"]/member[@name="DrawTabPage(System.Drawing.Graphics,System.Drawing.Rectangle)"]/*' />
        public static void DrawTabPage([NotNull] System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // Only the Graphics needs a check; the bounds are a struct.
            ContractUtils.RequiresNotNull(g, "g");
        }

        /// <summary>
        /// Private helper that takes text, font, format, image and a focus flag; all of these may
        /// be null, and only g is checked.
        /// </summary>
        private static void DrawText(
            [NotNull] System.Drawing.Graphics g,
            System.Drawing.Rectangle bounds,
            [CanBeNull] string tabItemText,
            [CanBeNull] System.Drawing.Font font,
            [CanBeNull] System.Drawing.StringFormat stringFormat,
            [CanBeNull] System.Drawing.Image image,
            System.Drawing.Rectangle imageRectangle,
            bool focused)
        {
            ContractUtils.RequiresNotNull(g, "g");
        }

        private static System.Drawing.Color GetColor(System.Windows.Forms.VisualStyles.ColorProperty prop)
        {
            // Once a renderer exists on this thread, it answers for every property, including
            // those the fallback below does not cover.
            if (_visualStyleRenderer != null)
                return _visualStyleRenderer.GetColor(prop);

            // Without a renderer, only two properties have fixed answers: BorderColor maps to
            // SystemColors.ActiveBorder and TextColor to SystemColors.ControlText.
            switch (prop)
            {
                case System.Windows.Forms.VisualStyles.ColorProperty.BorderColor:
                    return System.Drawing.SystemColors.ActiveBorder;

                case System.Windows.Forms.VisualStyles.ColorProperty.TextColor:
                    return System.Drawing.SystemColors.ControlText;
            }

            // Any other property yields Color.Empty, which callers can detect with IsEmpty. For
            // example, FillColor with no renderer returns Color.Empty.
            return System.Drawing.Color.Empty;
        }

        private static void InitializeRenderer([CanBeNull] System.Windows.Forms.VisualStyles.VisualStyleElement element, int state)
        {
            // A null element, or one without a class name, cannot name a theme part, so the
            // renderer is left as it was.
            if ((element == null) || (element.ClassName == null))
                return;
            // When visual styles are unsupported, the method returns before creating or
            // retargeting a renderer.
            if (!IsVisualStyleSupported)
                return;

            if (_visualStyleRenderer == null)
            {
                // The first successful call on a thread builds the renderer from the element's
                // class name and part plus the given state, then returns so SetParameters is not
                // run as well.
                _visualStyleRenderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(
                    element.ClassName, element.Part, state);
                return;
            }
            // Later calls retarget the same renderer instead of allocating a new one for each
            // GetColor call.
            _visualStyleRenderer.SetParameters(element.ClassName, element.Part, state);
        }
    }
}
