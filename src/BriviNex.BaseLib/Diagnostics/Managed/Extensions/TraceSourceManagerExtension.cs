namespace BriviNex.BaseLib.Diagnostics.Managed.Extensions;

/// <summary>
/// Extension methods for the <see cref="TraceSourceManager"/> class.
/// </summary>
[ComVisible(false)]
public static class TraceSourceManagerExtension
{
    /// <summary>
    /// Retrieves the value of the specified switch; returns an exception if there is one.
    /// </summary>
    /// <param name="traceSourceManager">
    /// The trace source manager.
    /// </param>
    /// <param name="name">
    /// The switch name.
    /// </param>
    /// <param name="switchValue">
    /// When this method returns, contains a switch value (if there was no exception returned),
    /// otherwise it contains null. This parameter is passed uninitialized.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Something is wrong with the configuration.
    /// </exception>
    [CanBeNull]
    public static Exception TryGetSwitchValue([NotNull] this TraceSourceManager traceSourceManager,
        [NotNull] string name, [CanBeNull] out string switchValue)
    {
        Always.RequiresNotNull(traceSourceManager, nameof(traceSourceManager));
        Always.RequiresNotNull(name, nameof(name));
        // Assigned first so callers always see null when an exception is returned.
        switchValue = null;
        try
        {
            // The trace source is created and cached on demand, so configuration problems appear
            // here as returned exceptions.
            switchValue = traceSourceManager.GetSwitchValue(name);
        }
        catch (ConfigurationErrorsException e)
        {
            return e;
        }
        catch (InvalidCastException e)
        {
            return e;
        }
        catch (InvalidOperationException e)
        {
            return e;
        }
        // Success; the value may still be null, because GetSwitchValue can return null.
        return null;
    }

    /// <summary>
    /// Sets a new value for the specified switch; returns an exception if there is one.
    /// </summary>
    /// <param name="traceSourceManager">
    /// The trace source manager.
    /// </param>
    /// <param name="name">
    /// The switch name.
    /// </param>
    /// <param name="switchValue">
    /// The new switch value.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// Something is wrong with the configuration.
    /// </exception>
    [CanBeNull]
    public static Exception TrySetSwitchValue([NotNull] this TraceSourceManager traceSourceManager,
        [NotNull] string name, [NotNull] string switchValue)
    {
        Always.RequiresNotNull(traceSourceManager, nameof(traceSourceManager));
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(switchValue, nameof(switchValue));

        try
        {
            // Argument exceptions are not caught and still propagate to the caller.
            traceSourceManager.SetSwitchValue(name, switchValue);
        }
        catch (ConfigurationErrorsException e)
        {
            return e;
        }
        catch (InvalidCastException e)
        {
            return e;
        }
        catch (InvalidOperationException e)
        {
            return e;
        }

        // Null signals the value was applied to the cached trace source's switch.
        return null;
    }
}
