using JetBrains.Annotations;

using System.Runtime.InteropServices;
using System.Security;
using System.Text;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Console;

/// <summary>
/// Defines utility console services.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class ConsoleUtilities
{
    /// <summary>
    /// Determines whether the console has a window.
    /// </summary>
    /// <returns>
    /// <c>True</c> if the console has a window, <c>False</c> otherwise.
    /// </returns>
    /// <remarks>
    /// <para>
    /// Determines whether the runtime has been attached to an interactive console, or
    /// whether it was started on a non-interactive platform.
    /// </para>
    /// </remarks>
    public static bool HasWindow
    {
        // Only Windows can report a console window here; on every other platform the answer is
        // false without touching the console.
        get
        {
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
                return false;

            try
            {
                // Reading the title is used only as a probe: its value is discarded, and the
                // exception type it throws decides the answer.
                _ = System.Console.Title;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the title getter still means a console window
                // exists, so this is treated as having a window.
                return true;
            }
            catch (IOException)
            {
                // IOException and PlatformNotSupportedException both mean no usable console, so
                // the answer is false.
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Detects whether any key of a particular set has been pressed in the console.
    /// </summary>
    [ThrowsNothing]
    public static bool KeyPressed([NotNull] string keys)
    {
        // A null key set is rejected before the lock is taken. An empty key set is allowed: any
        // key that is pressed is consumed, and the result is false.
        Always.RequiresNotNull(keys);

        // The lock keeps the availability check and the read together, so another thread holding
        // SerializeAccess cannot take the key between them.
        lock (SerializeAccess)
        {
            // With redirected input there are no key presses to check, and ReadKey would block or
            // throw. So this returns false without reading anything.
            if ((System.Console.IsInputRedirected) || (!SafeGetKeyAvailable()))
                return false;

            // Note: in lock

            var keyInfo = ReadKey2(true);

            // Return the result.
            return keys.IndexOf(keyInfo.KeyChar) >= 0;
        }
    }

    /// <summary>
    /// Reads the next character or function key pressed by the user.
    /// The pressed key is displayed in the console window.
    /// </summary>
    /// <remarks>
    /// Thin wrapper for <see cref="System.Console.ReadKey(bool)"/>.
    /// </remarks>
    /// <param name="intercept">
    /// Determines whether to display the pressed key in the console window.
    /// true to not display the pressed key; otherwise, false.
    /// </param>
    /// <returns>
    /// A System.ConsoleKeyInfo object that describes the System.ConsoleKey constant
    /// and Unicode character, if any, that correspond to the pressed console key.
    /// The System.ConsoleKeyInfo object also describes, in a bitwise combination
    /// of System.ConsoleModifiers values, whether one or more Shift, Alt, or Ctrl
    /// modifier keys was pressed simultaneously with the console key.
    /// </returns>
    [Throws(typeof(InvalidOperationException))]
    public static ConsoleKeyInfo ReadKey2(bool intercept)
    {
        // No exception is caught here; callers must handle InvalidOperationException, which is
        // thrown when input is redirected.
        return System.Console.ReadKey(intercept);
    }

    /// <summary>
    /// Reads a switch value using the keyboard.
    /// </summary>
    /// <param name="falseKeys">
    /// A string of characters that specify keys that are not considered switch keys:
    /// If any of these keys is pressed, a <c>false</c> value is returned.
    /// </param>
    /// <param name="trueKeys">
    /// A string of characters that specify keys that are considered switch keys:
    /// If any of these keys is pressed, a <c>true</c> value is returned.
    /// </param>
    /// <returns>
    /// True if the value of the switch is "turned on", false if it is "turned off".
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// Argument <paramref name="falseKeys"/> or <paramref name="trueKeys"/> is a null reference.
    /// </exception>
    /// <remarks>
    /// <para>
    /// The method waits until the user presses any key, then it writes the pressed key to
    /// the console window to provide a visual feedback, and exits with an appropriate
    /// return value based on the switch-semantic of the key:
    /// <br/>
    /// Keys listed in <paramref name="falseKeys"/> (inclusive) mean that the method
    /// returns <c>False</c>.
    /// <br/>
    /// Keys listed in <paramref name="trueKeys"/> (inclusive) mean that the method
    /// returns <c>True</c>.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static bool ReadKeySwitchBoolean([NotNull] string falseKeys, [NotNull] string trueKeys)
    {
        Always.RequiresNotNull(falseKeys);
        Always.RequiresNotNull(trueKeys);

        // Redirected input cannot supply interactive key presses, so the switch is treated as
        // turned on without waiting.
        if (System.Console.IsInputRedirected)
            return true;

        // Keys that appear in neither set are echoed and ignored, and the loop keeps reading. If
        // both sets are empty, this never returns.
        while (true)
        {
            // Read the character, and use its value to determine the return value.
            var keyInfo = System.Console.ReadKey();
            // The false keys are tested first, so a character listed in both sets returns false.
            if (falseKeys.IndexOf(keyInfo.KeyChar) >= 0)
                return false;

            if (trueKeys.IndexOf(keyInfo.KeyChar) >= 0)
                return true;
        }
    }

    /// <summary>
    /// Ensures that the console window height is not smaller than specified minimal height.
    /// </summary>
    /// <param name="minimumWindowHeight">The minimum window height, in rows of text.</param>
    /// <returns>
    /// <c>True</c> if the window height setting was successful, false otherwise.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Argument <paramref name="minimumWindowHeight"/> as passed is negative or zero.
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static bool SafeAssureMinimumWindowHeight([ValueLimits(1, int.MaxValue)] int minimumWindowHeight)
    {
        // A zero or negative minimum is a caller error and throws, unlike a console failure, which
        // only yields false.
        Always.Requires<ArgumentOutOfRangeException>(minimumWindowHeight > 0, nameof(minimumWindowHeight));
        // The window only ever grows: with a current height of 30 and a minimum of 25 it stays 30,
        // and with a minimum of 40 it becomes 40.
        var a = SafeGetWindowHeight();
        // A non-positive current height means the console could not be queried (the getter returns
        // 0 on failure), so no resize is tried.
        if (a <= 0)
            return false;
        // Note: we may return false if the resizing is not successful
        return SafeSetWindowHeight(Math.Max(a, minimumWindowHeight));
    }

    /// <summary>
    /// Ensures that the console window width is not smaller than specified minimal width.
    /// </summary>
    /// <param name="minimumWindowWidth">The minimum window width, in columns of text.</param>
    /// <returns>
    /// <c>True</c> if the window width setting was successful, false otherwise.
    /// </returns>
    public static bool SafeAssureMinimumWindowWidth(int minimumWindowWidth)
    {
        // The same rules apply as for the height: a non-positive minimum throws, and the width is
        // only ever increased, never reduced.
        Always.Requires<ArgumentOutOfRangeException>(minimumWindowWidth > 0, nameof(minimumWindowWidth));
        var a = SafeGetWindowWidth();
        // A width of 0 from the safe getter signals failure, so this reports false without
        // attempting the set.
        if (a <= 0)
            return false;
        // Note: we may return false if the resizing is not successful
        return SafeSetWindowWidth(Math.Max(a, minimumWindowWidth));
    }

    /// <summary>
    /// Plays a sound (on Windows only).
    /// The sound is of a standard frequency and duration.
    /// </summary>
    public static void SafeBeep()
    {
        // A default tone of 800 Hz lasting 200 ms.
        SafeBeep(800, 200);
    }

    /// <summary>
    /// Plays the sound (on Windows only).
    /// The sound has a specific frequency and duration.
    /// </summary>
    /// <param name="frequency">The frequency of the sound, in hertz.</param>
    /// <param name="duration">The duration of the sound, in milliseconds.</param>
    public static void SafeBeep(int frequency, int duration)
    {
        // The accepted range is 37 to 32767 Hz, which matches the range Console.Beep accepts.
        // Values outside it throw here, before any platform check.
        Always.Requires<ArgumentOutOfRangeException>(frequency >= 37 && frequency <= 32767, nameof(frequency));
        Always.Requires<ArgumentOutOfRangeException>(duration > 0, nameof(duration));

        // Once a beep has failed or the platform is known to lack support, later calls return
        // immediately instead of failing again.
        if (!_consoleBeepSupported)
            return;

        if (!BriviNex.BaseLib.Runtime.InteropServices.Utilities.RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            // On non-Windows platforms the flag is cleared, so later calls skip the platform check
            // as well.
            _consoleBeepSupported = false;
            return;
        }

        try
        {
            // On Windows versions which do not support this, the call does nothing.
            System.Console.Beep(frequency, duration);
        }
        catch (HostProtectionException)
        {
            // A host or platform refusal is remembered in the flag, so the beep is never attempted
            // again in this process.
            _consoleBeepSupported = false;
        }
        catch (PlatformNotSupportedException)
        {
            _consoleBeepSupported = false;
        }
    }

    /// <summary>
    /// Safely clears the console (on platforms that support console).
    /// </summary>
    [ThrowsNothing]
    public static void SafeClear()
    {
        try
        {
            // Only IOException is swallowed; other exceptions from Clear still propagate.
            System.Console.Clear();
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Safely gets the background color of the console (on platforms that support console).
    /// </summary>
    /// <returns>
    /// The background color of the console. The default is black.
    /// </returns>
    [ThrowsNothing]
    public static ConsoleColor SafeGetBackgroundColor()
    {
        try
        {
            return System.Console.BackgroundColor;
        }
        catch (IOException)
        {
            // On failure this returns black. That value cannot be told apart from a console whose
            // background really is black.
            return ConsoleColor.Black;
        }
        catch (SecurityException)
        {
            return ConsoleColor.Black;
        }
    }

    /// <summary>
    /// Safely gets the buffer width of the console window (on platforms that support console).
    /// </summary>
    /// <returns>
    /// The buffer width, measured in character columns, or 0 if not successful.
    /// </returns>
    [ThrowsNothing]
    public static int SafeGetBufferWidth()
    {
        try
        {
            return System.Console.BufferWidth;
        }
        catch (IOException)
        {
            // Returns 0 on failure, so callers must treat 0 as "unknown" rather than as a real
            // width.
            return 0;
        }
        catch (SecurityException)
        {
            return 0;
        }
    }

    /// <summary>
    /// Safely gets the foreground color of the console (on platforms that support console).
    /// </summary>
    /// <returns>
    /// The foreground color of the console. The default is black.
    /// </returns>
    [ThrowsNothing]
    public static ConsoleColor SafeGetForegroundColor()
    {
        try
        {
            return System.Console.ForegroundColor;
        }
        catch (IOException)
        {
            // On failure this also returns black, so a failed read gives the same color for
            // foreground and background.
            return ConsoleColor.Black;
        }
        catch (SecurityException)
        {
            return ConsoleColor.Black;
        }
    }

    /// <summary>
    /// Safely gets a value indicating whether a key press is available in the input stream
    /// of the console (on platforms that support console).
    /// </summary>
    /// <returns>
    /// <c>True</c> if it is possible to read a keypress using <see cref="ReadKey2(bool)"/>,
    /// <c>False</c> otherwise.
    /// </returns>
    [Throws(typeof(InvalidOperationException))]
    public static bool SafeGetKeyAvailable()
    {
        try
        {
            // Only IOException is mapped to false; InvalidOperationException still propagates, as
            // the attribute declares.
            return System.Console.KeyAvailable;
        }
        catch (IOException)
        {
            return false;
        }
    }

    /// <summary>
    /// Safely gets the title of the console window (on platforms that support console).
    /// </summary>
    /// <returns>
    /// The title of the console window.
    /// </returns>
    [ThrowsNothing]
    [CanBeNull]
    public static string SafeGetTitle()
    {
        // Outside Windows this returns null without reading the title.
        if (!BriviNex.BaseLib.Runtime.InteropServices.Utilities.RuntimeInformationUtilities.OSPlatformIsWindows)
            return null;

        try
        {
            return System.Console.Title;
        }
        catch (InvalidOperationException)
        {
            // An InvalidOperationException is reported as a fixed placeholder text rather than
            // null, so callers always get a displayable string in that case.
            return "<** Maximum console title length exceeded. **>";
        }
        catch (IOException)
        {
            return null;
        }
        catch (PlatformNotSupportedException)
        {
            return null;
        }
    }

    /// <summary>
    /// Safely gets the window height (on platforms that support console).
    /// </summary>
    [ThrowsNothing]
    public static int SafeGetWindowHeight()
    {
        try
        {
            return System.Console.WindowHeight;
        }
        catch (IOException)
        {
            // A result of 0 marks failure here; SafeAssureMinimumWindowHeight relies on this to
            // skip resizing.
            return 0;
        }
        catch (PlatformNotSupportedException)
        {
            return 0;
        }
    }

    /// <summary>
    /// Safely gets the window width (on platforms that support console).
    /// </summary>
    [ThrowsNothing]
    public static int SafeGetWindowWidth()
    {
        try
        {
            return System.Console.WindowWidth;
        }
        catch (IOException)
        {
            // A result of 0 marks failure here; SafeAssureMinimumWindowWidth relies on this to
            // skip resizing.
            return 0;
        }
        catch (PlatformNotSupportedException)
        {
            return 0;
        }
    }

    /// <summary>
    /// Safely sets the background color of the console (on platforms that support console).
    /// </summary>
    /// <param name="backgroundColor">The background color of the console.</param>
    /// <returns>
    /// True if successful, false otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool SafeSetBackgroundColor(ConsoleColor backgroundColor)
    {
        try
        {
            System.Console.BackgroundColor = backgroundColor;
        }
        catch (ArgumentException)
        {
            // An ArgumentException, raised for a color value that is not valid, is reported as
            // false instead of being thrown.
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (SecurityException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safely sets the foreground color of the console (on platforms that support console).
    /// </summary>
    /// <param name="foregroundColor">The foreground color of the console.</param>
    /// <returns>
    /// True if successful, false otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool SafeSetForegroundColor(ConsoleColor foregroundColor)
    {
        try
        {
            System.Console.ForegroundColor = foregroundColor;
        }
        catch (ArgumentException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (SecurityException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safely sets the standard input stream of the console
    /// (on platforms that support console).
    /// </summary>
    /// <param name="newIn">
    /// A <see cref="TextReader"/> that is the new standard input stream.
    /// </param>
    public static bool SafeSetIn([NotNull] TextReader newIn)
    {
        Always.RequiresNotNull(newIn);

        try
        {
            // Only SecurityException is mapped to false; any other exception from SetIn
            // propagates.
            System.Console.SetIn(newIn);
        }
        catch (SecurityException)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Safely sets the standard output stream of the console (on platforms that support console).
    /// </summary>
    /// <param name="newOut">
    /// A <see cref="TextWriter"/> that is the new standard output stream.
    /// </param>
    public static bool SafeSetOut([NotNull] TextWriter newOut)
    {
        Always.RequiresNotNull(newOut);

        try
        {
            System.Console.SetOut(newOut);
        }
        catch (SecurityException)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Safely sets the output encoding of the console (on platforms that support console).
    /// </summary>
    /// <param name="outputEncoding">
    /// The output encoding of the console.
    /// </param>
    /// <returns>
    /// True if successful, false otherwise.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool SafeSetOutputEncoding([NotNull] Encoding outputEncoding)
    {
        Always.RequiresNotNull(outputEncoding);

        try
        {
            // An IOException, for example with no console attached, yields false, and the previous
            // encoding remains in effect.
            System.Console.OutputEncoding = outputEncoding;
        }
        catch (IOException)
        {
            return false;
        }
        catch (SecurityException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safely sets the window height (on platforms that support console).
    /// </summary>
    /// <param name="windowHeight">The window height, in rows of text.</param>
    /// <returns>
    /// <c>True</c> if successful, false otherwise (if the console does not exist,
    /// or if the size is not valid).
    /// </returns>
    [ThrowsNothing]
    public static bool SafeSetWindowHeight(int windowHeight)
    {
        // Resizing is attempted only on Windows; on other platforms this always returns false.
        if (!BriviNex.BaseLib.Runtime.InteropServices.Utilities.RuntimeInformationUtilities.OSPlatformIsWindows)
            return false;

        try
        {
            System.Console.WindowHeight = windowHeight;
        }
        catch (ArgumentOutOfRangeException)
        {
            // An out-of-range size, such as one larger than the buffer or screen allows, yields
            // false and leaves the window as it was.
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (PlatformNotSupportedException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safely sets the window width (on platforms that support console).
    /// </summary>
    /// <param name="windowWidth">The window width, in columns of text.</param>
    /// <returns>
    /// <c>True</c> if successful, false otherwise (if the console does not exist,
    /// or if the size is not valid).
    /// </returns>
    [ThrowsNothing]
    public static bool SafeSetWindowWidth(int windowWidth)
    {
        if (!BriviNex.BaseLib.Runtime.InteropServices.Utilities.RuntimeInformationUtilities.OSPlatformIsWindows)
            return false;

        try
        {
            System.Console.WindowWidth = windowWidth;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
        catch (PlatformNotSupportedException)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safely writes the specified char value to the standard output stream
    /// of the console (on platforms that
    /// support console).
    /// </summary>
    /// <param name="value">The value to write.</param>
    [ThrowsNothing]
    public static void SafeWrite(char value)
    {
        try
        {
            System.Console.Write(value);
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Safely writes the specified string value to the standard output stream
    /// of the console (on platforms that
    /// support console).
    /// </summary>
    /// <param name="value">The value to write, or a null reference.</param>
    [ThrowsNothing]
    public static void SafeWrite([CanBeNull] string value)
    {
        try
        {
            System.Console.Write(value);
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Safely writes a line terminator sequence.
    /// If the parameter is a null reference, writes just the terminator sequence,
    /// otherwise writes the parameter and then a line terminator sequence.
    /// </summary>
    [ThrowsNothing]
    public static void SafeWriteLine([CanBeNull] string value)
    {
        try
        {
            System.Console.WriteLine(value);
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Determines whether any action that can be taken while displaying
    /// periodical messages on the console has been requested.
    /// </summary>
    /// <returns>
    /// <c>True</c> if no action has been requested, <c>False</c> if the user has pressed
    /// <c>X</c> or <c>x</c> key so that the application should stop.
    /// </returns>
    [ThrowsNothing]
    public static bool ShouldContinue()
    {
        // With redirected input there are no interactive key presses, so processing always
        // continues.
        if (System.Console.IsInputRedirected)
            return true;

        // KeyAvailable is read outside the try block, so an IOException from this check is not
        // caught.
        if (System.Console.KeyAvailable)
        {
            try
            {
                // Read the pressed key
                var keyInfo = ReadKey2(true);
                // Stop on X
                if ((keyInfo.KeyChar == 'X') || (keyInfo.KeyChar == 'x'))
                    return false;
                // Read the next key
                keyInfo = ReadKey2(true);
                // Stop on X
                if ((keyInfo.KeyChar == 'X') || (keyInfo.KeyChar == 'x'))
                    return false;
            }
            catch (IOException)
            {
                // A failing read is treated as a stop request.
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Changes the console background to specified color for the duration of handling of the returned object.
    /// </summary>
    /// <returns>
    /// It gets a <see cref="IDisposable"/> object that needs to be _disposed of_ only when you want to restore the original background console color.
    /// </returns>
    [NotNull]
    public static IDisposable WithBackgroundColor(ConsoleColor color)
    {
        // The current color is captured before it is changed, so disposing the returned object
        // restores it. If the read fails, black is restored instead.
        ConsoleColor saveColor = SafeGetBackgroundColor();

        SafeSetBackgroundColor(color);

        return new ActionDefinedDisposable(() =>
        {
            // Restoring is best effort, and a failure is ignored. Disposing the returned object
            // more than once sets the saved color each time.
            SafeSetBackgroundColor(saveColor);
        });
    }

    /// <summary>
    /// Changes the console foreground to specified color for the duration of handling of the returned object.
    /// </summary>
    /// <returns>
    /// It gets a <see cref="IDisposable"/> object that needs to be _disposed of_ only when you want to restore the original foreground console color.
    /// </returns>
    /// <remarks>
    /// <para>
    /// Background color remains unchanged.
    /// </para>
    /// </remarks>
    [NotNull]
    public static IDisposable WithForegroundColor(ConsoleColor color)
    {
        ConsoleColor saveColor = SafeGetForegroundColor();

        SafeSetForegroundColor(color);

        return new ActionDefinedDisposable(() =>
        {
            SafeSetForegroundColor(saveColor);
        });
    }

    /// <summary>
    /// Changes the console foreground and background to specified values for the duration of handling of the returned object.
    /// </summary>
    /// <returns>
    /// It gets a <see cref="IDisposable"/> object that needs to be _disposed of_ only when you want to restore the original foreground and background console colors.
    /// </returns>
    [NotNull]
    public static IDisposable WithForegroundAndBackgroundColor(ConsoleColor foregroundColor, ConsoleColor backgroundColor)
    {
        // Both colors are saved before either one is changed, so the pair that is restored is the
        // original one.
        ConsoleColor saveBackgroundColor = SafeGetBackgroundColor();
        ConsoleColor saveForegroundColor = SafeGetForegroundColor();

        SafeSetBackgroundColor(backgroundColor);
        SafeSetForegroundColor(foregroundColor);

        return new ActionDefinedDisposable(() =>
        {
            // The colors are restored in the same order they were set: background first, then
            // foreground.
            SafeSetBackgroundColor(saveBackgroundColor);
            SafeSetForegroundColor(saveForegroundColor);
        });
    }

    /// <summary>
    /// The object to use to serialize access to console.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public static readonly object SerializeAccess = new();

    /// <summary>
    /// A local memory of whether the Console.Beep method succeeded on the current platform;
    /// thus preventing repeated failures.
    /// </summary>
    private static bool _consoleBeepSupported = true;
}
