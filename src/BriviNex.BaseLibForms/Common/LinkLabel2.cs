using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An improved Windows label control that can display hyperlinks.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[Description("An improved Windows label control that can display hyperlinks.")]
[Designable]
[DisplayName("Link Label 2")]
[ToolboxItem(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class LinkLabel2: LinkLabel
{
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
    /// </summary>
    /// <param name="e">
    /// A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void OnPaint([NotNull] PaintEventArgs e)
    {
        Diagnostics.Always.RequiresNotNull(e, nameof(e));

        // Label text is not empty?
        if (Text?.Length > 0)
        {
            // Control is enabled?
            if (Enabled)
            {
                // Work around the .NET Framework bug.
                // Get the fonts set by the linked label control as
                // the non-hover and hover fonts.
                FieldInfo linkFontInfo = TypeExtensionR.GetField67(typeof(LinkLabel), "linkFont");
                // Both private fields must be found before either is touched; if the framework
                // renames them the workaround is skipped and the label paints as usual.
                FieldInfo hoverLinkFontInfo = TypeExtensionR.GetField67(typeof(LinkLabel), "hoverLinkFont");
                if (linkFontInfo != null && hoverLinkFontInfo != null)
                {
                    // Get the current non-hover and hover fonts.
                    var currentLinkFont = linkFontInfo.GetValue(this);
                    // The field values are read as objects and cast only inside RepairFontStyle,
                    // so a null or non-font value gives null there.
                    var currentHoverLinkFont = hoverLinkFontInfo.GetValue(this);
                    // If the fonts are not valid, create the fonts.
                    if (currentLinkFont == null || currentHoverLinkFont == null)
                    {
                        // Initialize the linked label and create valid fonts.
                        Type linkUtilitiesType = typeof(LinkLabel).Assembly.GetType("System.Windows.Forms.LinkUtilities");
                        MethodInfo ensureLinkFontsInfo = linkUtilitiesType?.GetMethod("EnsureLinkFonts");
                        // The parameter count is checked so that a different overload or signature
                        // is never invoked with this argument array.
                        if (ensureLinkFontsInfo != null
                            && ensureLinkFontsInfo.GetMethodParameterCount() == 5 // Make sure it is the expected method
                        )
                        {
                            // Slots 2 and 3 are left null because the invoked method fills them as
                            // output parameters with the link and hover fonts.
                            var parameters = new object[5];
                            parameters[0] = Font;
                            parameters[1] = LinkBehavior;
                            parameters[4] = Font.Bold;
                            ensureLinkFontsInfo.Invoke(null, parameters);
                            // Repair
                            Font linkFontX = RepairFontStyle(parameters[2] as Font, out bool repaired);
                            // A null result leaves the field unchanged, so it stays null and this
                            // branch runs again on the next paint.
                            if (linkFontX != null)
                                linkFontInfo.SetValue(this, linkFontX);
                            Font hoverLinkFontX = RepairFontStyle(parameters[3] as Font, out repaired);
                            if (hoverLinkFontX != null)
                                hoverLinkFontInfo.SetValue(this, hoverLinkFontX);
                        }
                    }
                    else
                    {
                        // Defensively override the style with what the containing control has
                        Font linkFontX = RepairFontStyle(currentLinkFont as Font, out bool repaired);
                        // The field is written only when a new font was made, avoiding a field
                        // write on every paint.
                        if (repaired)
                            linkFontInfo.SetValue(this, linkFontX);
                        Font hoverLinkFontX = RepairFontStyle(currentHoverLinkFont as Font, out repaired);
                        if (repaired)
                            hoverLinkFontInfo.SetValue(this, hoverLinkFontX);

                    }
                }
            }
        }

        // Draw the control.
        base.OnPaint(e);
    }

    /// <summary>
    /// Returns the same instance when nothing needs changing, otherwise a new font; callers use the
    /// out flag to tell which.
    /// </summary>
    [CanBeNull]
    private Font RepairFontStyle([CanBeNull] Font font, out bool repaired)
    {
        repaired = false;
        if (font == null)
            return null;
        var fontStyleIgnoringUnderline = FontStyle.Underline; // The value we want to ignore in comparison
        // Underline is ORed into both sides so it never counts as a difference; for example,
        // Bold|Underline against Bold matches, while Regular against Bold does not.
        if ((font.Style | fontStyleIgnoringUnderline) == (Font.Style | fontStyleIgnoringUnderline))
            return font;
        repaired = true;
        // The styles are combined, so styles already on the link font are kept and the label font
        // styles are added.
        return new Font(font, font.Style | Font.Style);
    }
}

}
