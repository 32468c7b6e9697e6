/*
 * Draws tab headers for any of the four tab alignments, using the current visual style when one is
 * available and plain system colors otherwise. Every public DrawTabItem overload ends in the
 * fullest one. That overload points a per-thread VisualStyleRenderer at the tab item state, then
 * draws the background, a three-sided border and the text, image and focus cue. For Left, Bottom
 * and Right tabs, all drawing runs under a 90-degree rotation, and the text is drawn with GDI+
 * instead of TextRenderer. The color lookups read whatever parameters the shared renderer last
 * received, so InitializeRenderer must run before them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;
// ReSharper disable UseStringInterpolation

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Holds only static members, and the private constructor keeps it from being created. The renderer
/// field is ThreadStatic, so each UI thread reuses its own instance between calls.
/// </summary>
internal class TabRenderer2
{

    // ReSharper disable once ReferenceTypeStaticFieldOnFastPath
    [ThreadStatic]
    [CanBeNull]
    private static VisualStyleRenderer _visualStyleRenderer;

    /// <summary>
    /// Private constructor to prevent this class from being inadvertently initialized.
    /// </summary>
    private TabRenderer2()
    {
    }

    /// <summary>
    /// Reads VisualStyleRenderer.IsSupported on every call, so turning themes on or off at runtime
    /// takes effect on the next draw.
    /// </summary>
    public static bool IsVisualStyleSupported
    {
        get { return VisualStyleRenderer.IsSupported; }
    }

    /// <summary>
    /// Each shorter overload fills the missing arguments with null, Color.Empty or Rectangle.Empty
    /// and forwards until the stringFormat overload does the work.
    /// </summary>
    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment, TabItemState state,
        Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, false, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment, bool focused,
        TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText: null, font: null, textColor: Color.Empty, stringFormat: null,
            image: null, imageRectangle: Rectangle.Empty, focused, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [NotNull] string tabItemText, [NotNull] Font font, Color textColor, TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText, font, textColor, false, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [NotNull] string tabItemText, [NotNull] Font font, Color textColor, bool focused, TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText, font, textColor, image: null, imageRectangle: Rectangle.Empty,
            focused, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [NotNull] string tabItemText, [NotNull] Font font, Color textColor, [NotNull] StringFormat stringFormat, bool focused, TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText, font, textColor, stringFormat, image: null, imageRectangle: Rectangle.Empty,
            focused, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [NotNull] Image image, Rectangle imageRectangle, bool focused, TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText: null, font: null, textColor: Color.Empty, image, imageRectangle,
            focused, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [CanBeNull] string tabItemText, [CanBeNull] Font font, Color textColor, [CanBeNull] Image image,
        Rectangle imageRectangle, bool focused, TabItemState state, Padding tabPageBorderWidth)
    {
        DrawTabItem(g, bounds, tabAlignment, tabItemText, font, textColor, stringFormat: null, image, imageRectangle,
            focused, state, tabPageBorderWidth);
    }

    public static void DrawTabItem([NotNull] Graphics g, Rectangle bounds, TabAlignment tabAlignment,
        [CanBeNull] string tabItemText, [CanBeNull] Font font, Color textColor, [CanBeNull] StringFormat stringFormat,
        [CanBeNull] Image image, Rectangle imageRectangle, bool focused, TabItemState state, Padding tabPageBorderWidth)
    {
        // Sets the shared renderer first, because GetColor and DrawText both read its current
        // parameters. The state enum is passed through as the theme state number.
        InitializeRenderer(VisualStyleElement.Tab.TabItem.Normal, (int) state);

        // Takes the border width from the Padding side that faces the alignment. It stays 0 if the
        // alignment matches none of the four cases.
        var border = 0;
        switch (tabAlignment)
        {
            case TabAlignment.Bottom:
                border = tabPageBorderWidth.Bottom;
                break;

            case TabAlignment.Left:
                border = tabPageBorderWidth.Left;
                break;

            case TabAlignment.Right:
                border = tabPageBorderWidth.Right;
                break;

            case TabAlignment.Top:
                border = tabPageBorderWidth.Top;
                break;
        }

        var borderColor = GetColor(ColorProperty.BorderColor, state);

        switch (tabAlignment)
        {
            case TabAlignment.Top:
                if (_visualStyleRenderer != null)
                {
                    _visualStyleRenderer.DrawBackground(g, bounds);
                }

                // Draws the left, top and right edges at the chosen width and leaves the bottom
                // edge at 0, so the tab stays open toward its page.
                ControlPaint.DrawBorder(g, bounds, borderColor, border, ButtonBorderStyle.Solid,
                    borderColor, border, ButtonBorderStyle.Solid, borderColor, border, ButtonBorderStyle.Solid,
                    borderColor, 0, ButtonBorderStyle.Solid);

                DrawText(g, bounds, tabItemText, font, textColor, stringFormat, image, imageRectangle, focused,
                    transformed: false);

                break;

            case TabAlignment.Left:
            case TabAlignment.Bottom:
            case TabAlignment.Right:

                var gState = g.Save();
                // Maps a point (x, y) to (y + bounds.X, bounds.Y - x). The rectangle below then
                // lands exactly on bounds, with text running bottom to top. Example: for bounds
                // (10, 20, 30, 80), newRect is (-80, 0, 80, 30); its corner (-80, 0) maps to (10,
                // 100) and (0, 30) maps to (40, 20).
                g.Transform = new System.Drawing.Drawing2D.Matrix(0f, -1f, 1f, 0f, bounds.X, bounds.Y);

                var newRect = new Rectangle(-bounds.Height, 0, bounds.Height, bounds.Width);

                if (_visualStyleRenderer != null)
                {
                    // Like the border and text, the background gets the rotated rectangle while
                    // the rotation is active.
                    _visualStyleRenderer.DrawBackground(g, newRect);
                }

                // In rotated space the open bottom edge of newRect falls on the right-hand side of
                // bounds.
                ControlPaint.DrawBorder(g, newRect, borderColor, border, ButtonBorderStyle.Solid,
                    borderColor, border, ButtonBorderStyle.Solid, borderColor, border, ButtonBorderStyle.Solid,
                    borderColor, 0, ButtonBorderStyle.Solid);

                DrawText(g, newRect, tabItemText, font, textColor, stringFormat, image, imageRectangle, focused,
                    transformed: true);

                // Restores the saved transform so the caller's Graphics is left as it was passed
                // in.
                g.Restore(gState);

                break;
        }
    }

    /// <summary>
    /// Points the shared renderer at the given tab state before reading the color. Calling it
    /// therefore also changes the parameters that later private lookups on this thread will use.
    /// </summary>
    public static Color GetColor(ColorProperty prop, TabItemState state)
    {
        InitializeRenderer(
            VisualStyleElement.Tab.TabItem.Normal, (int) state);
        return GetColor(prop);
    }

    private static void DrawText([NotNull] Graphics g, Rectangle bounds, [CanBeNull] string tabItemText,
        [CanBeNull] Font font, Color color, [CanBeNull] StringFormat stringFormat, [CanBeNull] Image image,
        Rectangle imageRectangle, bool focused, bool transformed)
    {
        // Focus bounds
        var focusBounds = Rectangle.Inflate(bounds, -1, -1);
        // Starts one pixel inside bounds. For example, bounds (0, 0, 100, 24) give (1, 1, 98, 22).
        var textBounds = focusBounds;
        if (!string.IsNullOrEmpty(tabItemText) || (image != null))
        {
            // Color.Empty means the caller gave no color, so the theme or system text color is
            // used.
            var newColor = color.IsEmpty ? GetColor(ColorProperty.TextColor) : color;
            if (image != null)
            {
                // Reserves the image width plus a 4-pixel gap on the left. For a 16-wide image,
                // the text area moves right by 20 and shrinks by 20.
                var imageDim = imageRectangle.Width + 4;
                textBounds.Width -= imageDim;
                textBounds.X += imageDim;
                var imageLoc = imageRectangle;
                imageLoc.X = focusBounds.X + 4;
                // Centers the image vertically. Example: a focus area 22 high and an image 16 high
                // give a 3-pixel offset.
                imageLoc.Y = focusBounds.Y + ((focusBounds.Height - imageRectangle.Height) / 2); // Center image

                if (_visualStyleRenderer != null)
                {
                    _visualStyleRenderer.DrawImage(g, imageLoc, image);
                }
                else
                {
                    g.DrawImage(image, imageLoc);
                }
            }

            // TextFlags ask TextRenderer to keep only the translation part of the transform, so
            // rotated tabs draw with Graphics.DrawString instead. That branch also skips text when
            // font is null.
            if (transformed)
            {
                // Direct paint using GDI+
                if (!string.IsNullOrEmpty(tabItemText) && (font != null))
                {
                    using (var brush = new SolidBrush(newColor))
                    {
                        if (stringFormat == null)
                        {
                            g.DrawString(tabItemText, font, brush, textBounds);
                        }
                        else
                        {
                            g.DrawString(tabItemText, font, brush, textBounds, stringFormat);
                        }
                    }
                }
            }
            else
            {
                // Render text
                const TextFormatFlags TextFlags =
                    TextFormatFlags.HorizontalCenter
                    | TextFormatFlags.SingleLine
                    | TextFormatFlags.VerticalCenter
                    | TextFormatFlags.PreserveGraphicsClipping
                    | TextFormatFlags.PreserveGraphicsTranslateTransform;

                if (!string.IsNullOrEmpty(tabItemText))
                {
                    TextRenderer.DrawText(g, tabItemText, font,
                        textBounds, newColor, TextFlags);
                }
            }
        }

        if (focused)
        {
            // Draws the focus rectangle three pixels inside bounds, inside the one-pixel text
            // margin.
            focusBounds = Rectangle.Inflate(bounds, -3, -3);
            ControlPaint.DrawFocusRectangle(g, focusBounds);
        }
    }

    private static Color GetColor(ColorProperty prop)
    {
        if (_visualStyleRenderer != null)
        {
            if (prop == ColorProperty.BorderColor)
            {
                // This color seems to be ignored
                var themeBorderColor = _visualStyleRenderer.GetColor(prop);
                // When the theme reports pure black for the border, EdgeFillColor is returned
                // instead.
                if (themeBorderColor == Color.Black)
                {
                    // Use this color instead :(
                    return _visualStyleRenderer.GetColor(ColorProperty.EdgeFillColor);
                }
                return themeBorderColor;
            }
            return _visualStyleRenderer.GetColor(prop);
        }

        // Used when no visual style renderer exists. Only the border and text colors have
        // fallbacks; any other property returns Color.Empty.
        switch (prop)
        {
            case ColorProperty.BorderColor:
                return SystemColors.ActiveBorder;

            case ColorProperty.TextColor:
                return SystemColors.ControlText;
        }

        return Color.Empty;
    }

    private static void InitializeRenderer([CanBeNull] VisualStyleElement element, int state)
    {
        // A null element or class name returns early and leaves the current renderer, or null,
        // unchanged.
        if (element?.ClassName == null)
        {
            return;
        }

        if (!IsVisualStyleSupported)
        {
            _visualStyleRenderer = null;
        }
        else
        {
            // Creates the renderer once per thread and afterwards only changes its parameters.
            if (_visualStyleRenderer == null)
            {
                _visualStyleRenderer = new VisualStyleRenderer(element.ClassName, element.Part, state);
            }
            else
            {
                _visualStyleRenderer.SetParameters(element.ClassName, element.Part, state);
            }
        }
    }
}

}
