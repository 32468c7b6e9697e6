/*
 * Reads and writes a button's internal mouse-down and mouse-over state through reflection on
 * non-public ButtonBase members. Each call looks up a private static flag field by name, then
 * passes its value to the non-public instance GetFlag or SetFlag method. No lookup is cached, so
 * every call repeats the reflection. Exceptions are swallowed, and a missing member makes the
 * getters report false.
 */
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Extends <see cref="ButtonBase" />.
    /// </summary>
    internal static class ButtonBaseExtension
    {
        /// <summary>
        /// Skips both the write and the repaint when the flag already matches, so repeated calls
        /// with the same value cause no redraw.
        /// </summary>
        public static void SetMouseDownFlag([NotNull] this ButtonBase buttonBase, bool mouseDownFlag)
        {
            // Set the mouse down state of the button.
            // NOTE: We cannot call ButtonBase.SetFlag(...) because it is private,
            // NOTE: so we have to call it indirectly, via reflection.
            try
            {
                // Get the FlagMouseDown flag
                var flagMouseDownField = typeof(ButtonBase).GetField("FlagMouseDown", BindingFlags.NonPublic | BindingFlags.Static);
                var flagMouseDown = flagMouseDownField?.GetValue(null);
                // Call the ButtonBase.SetFlag(FlagMouseDown, ...) unless the flag already has the requested value
                if (flagMouseDown != null)
                {
                    var getFlagMethod = typeof(ButtonBase).GetMethod("GetFlag", BindingFlags.NonPublic | BindingFlags.Instance);
                    var current = getFlagMethod?.Invoke(buttonBase, new[] { flagMouseDown });
                    // If GetFlag cannot be found or yields no bool, the comparison is skipped and
                    // the flag is written anyway.
                    if (current is bool boolCurrent)
                        if (boolCurrent == mouseDownFlag)
                            return;

                    var setFlagMethod = typeof(ButtonBase).GetMethod("SetFlag", BindingFlags.NonPublic | BindingFlags.Instance);
                    setFlagMethod?.Invoke(buttonBase, new[] { flagMouseDown, mouseDownFlag });
                }

                // Repaints so the new pressed state shows; this also runs when the flag field is
                // not found, even though nothing was written.
                buttonBase.Invalidate();
            }
            catch
            {
                // Ignored
            }
        }

        public static bool GetMouseDownFlag([NotNull] this ButtonBase buttonBase)
        {
            return GetFlag(buttonBase, "FlagMouseDown");
        }

        public static bool GetMouseOverFlag([NotNull] this ButtonBase buttonBase)
        {
            return GetFlag(buttonBase, "FlagMouseOver");
        }

        /// <summary>
        /// Returns false when the field, the method or a bool result is missing, or when reflection
        /// throws, so a false result cannot be told apart from a failure.
        /// </summary>
        private static bool GetFlag([NotNull] ButtonBase buttonBase, [NotNull] string flagName)
        {
            try
            {
                var flagField = typeof(ButtonBase).GetField(flagName, BindingFlags.NonPublic | BindingFlags.Static);
                var flagValue = flagField?.GetValue(null);
                if (flagValue != null)
                {
                    var getFlagMethod = typeof(ButtonBase).GetMethod("GetFlag", BindingFlags.NonPublic | BindingFlags.Instance);
                    var current = getFlagMethod?.Invoke(buttonBase, new[] { flagValue });
                    if (current is bool boolCurrent)
                        return boolCurrent;
                }
            }
            catch
            {
                // Ignored
            }

            return false;
        }
    }
}
