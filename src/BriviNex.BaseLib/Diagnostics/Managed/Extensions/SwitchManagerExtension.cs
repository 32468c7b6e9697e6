namespace BriviNex.BaseLib.Diagnostics.Managed.Extensions;

/// <summary>
/// Extension methods for the <see cref="SwitchManager"/> class.
/// </summary>
[ComVisible(false)]
public static class SwitchManagerExtension
{
    /// <summary>
    /// The boolean switch to be used for managed fall-back.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly BooleanSwitch ManagedFallbackBooleanSwitch =
        new("BriviNex.ManagedFallbackBoolean", "Managed fallback boolean switch.");

    /// <summary>
    /// The trace switch to be used for managed fall-back.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly TraceSwitch ManagedFallbackTraceSwitch =
        new("BriviNex.ManagedFallbackTrace", "Managed fallback trace switch.");

    /// <summary>
    /// The source switch to be used for managed fall-back.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly SourceSwitch ManagedFallbackSourceSwitch =
        new("BriviNex.ManagedFallbackSource");

    /// <summary>
    /// Retrieves a boolean switch with the specified name, but does not throw if not possible.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="switchManager"/> or <paramref name="switchName"/> is <b>null</b>.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public static BooleanSwitch ProtectedGetBooleanSwitch([NotNull] this SwitchManager switchManager,
        [NotNull] string switchName)
    {
        Always.RequiresNotNull(switchManager, nameof(switchManager));
        Always.RequiresNotNull(switchName, nameof(switchName));

        try
        {
            // Three failure kinds map to one fallback: broken configuration, a switch of another
            // type, or an unknown switch name.
            return switchManager.GetBooleanSwitch(switchName);
        }
        catch (ConfigurationErrorsException)
        {
            // The fallback switch is a single static instance, so every caller that falls back
            // shares its state and level.
            return ManagedFallbackBooleanSwitch;
        }
        catch (InvalidCastException)
        {
            return ManagedFallbackBooleanSwitch;
        }
        catch (InvalidOperationException)
        {
            return ManagedFallbackBooleanSwitch;
        }
    }

    /// <summary>
    /// Retrieves a source switch with the specified name, but does not throw if not possible.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="switchManager"/> or <paramref name="switchName"/> is <b>null</b>.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public static SourceSwitch ProtectedGetSourceSwitch([NotNull] this SwitchManager switchManager,
        [NotNull] string switchName)
    {
        Always.RequiresNotNull(switchManager, nameof(switchManager));
        Always.RequiresNotNull(switchName, nameof(switchName));

        try
        {
            // Used by CreateTraceSource, so a source with a missing or mistyped switch still gets
            // a non-null switch.
            return switchManager.GetSourceSwitch(switchName);
        }
        catch (ConfigurationErrorsException)
        {
            // Trace sources that fell back all share this one switch, so changing its level
            // affects all of them at once.
            return ManagedFallbackSourceSwitch;
        }
        catch (InvalidCastException)
        {
            return ManagedFallbackSourceSwitch;
        }
        catch (InvalidOperationException)
        {
            return ManagedFallbackSourceSwitch;
        }
    }

    /// <summary>
    /// Retrieves a trace switch with the specified name, but does not throw if not possible.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="switchManager"/> or <paramref name="switchName"/> is <b>null</b>.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public static TraceSwitch ProtectedGetTraceSwitch([NotNull] this SwitchManager switchManager,
        [NotNull] string switchName)
    {
        Always.RequiresNotNull(switchManager, nameof(switchManager));
        Always.RequiresNotNull(switchName, nameof(switchName));

        try
        {
            // The cast inside GetTraceSwitch raises InvalidCastException when the configured
            // switch has another type.
            return switchManager.GetTraceSwitch(switchName);
        }
        catch (ConfigurationErrorsException)
        {
            return ManagedFallbackTraceSwitch;
        }
        catch (InvalidCastException)
        {
            return ManagedFallbackTraceSwitch;
        }
        catch (InvalidOperationException)
        {
            return ManagedFallbackTraceSwitch;
        }
    }

    /// <summary>
    /// Retrieves the value for the specified switch; returns an exception if there is one.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <param name="switchValue">
    /// The switch value.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    [CanBeNull]
    public static Exception TryGetSwitchValue([NotNull] this SwitchManager switchManager, [NotNull] string switchName,
        [CanBeNull] out string switchValue)
    {
        Always.RequiresNotNull(switchManager, nameof(switchManager));
        Always.RequiresNotNull(switchName, nameof(switchName));
        // Set before the call so the out value is null whenever an exception is returned.
        switchValue = null;
        try
        {
            // Only configuration and operation exceptions are returned; any other exception
            // propagates to the caller.
            switchValue = switchManager.GetSwitchValue(switchName);
        }
        catch (ConfigurationErrorsException e)
        {
            return e;
        }
        catch (InvalidOperationException e)
        {
            return e;
        }


        // A null result means success; switchValue may still be null if the switch itself has no
        // value.
        return null;
    }

    /// <summary>
    /// Sets the value for the specified switch; returns an exception if there is one.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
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
    [CanBeNull]
    public static Exception TrySetSwitchValue([NotNull] this SwitchManager switchManager, [NotNull] string switchName,
        [NotNull] string switchValue)
    {
        Always.RequiresNotNull(switchManager, nameof(switchManager));
        Always.RequiresNotNull(switchName, nameof(switchName));
        Always.RequiresNotNull(switchValue, nameof(switchValue));

        try
        {
            // A returned exception means the value was not set; success is signalled by null.
            switchManager.SetSwitchValue(switchName, switchValue);
        }
        catch (ConfigurationErrorsException e)
        {
            return e;
        }
        catch (InvalidOperationException e)
        {
            return e;
        }

        return null;
    }

    /// <summary>
    /// Retrieves a boolean switch with the specified name.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// There is a problem with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The requested switch of the given name does not exist.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    [ThrowsAttribute(typeof(InvalidOperationException))]
    private static BooleanSwitch GetBooleanSwitch([NotNull] this SwitchManager switchManager, [NotNull] string switchName)
    {
        // A direct cast, so a switch of another type throws InvalidCastException rather than
        // returning null.
        return (BooleanSwitch)switchManager.GetSwitch(switchName);
    }

    /// <summary>
    /// Retrieves a source switch with the specified name.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// There is a problem with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The requested switch of the given name does not exist.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    [ThrowsAttribute(typeof(InvalidOperationException))]
    private static SourceSwitch GetSourceSwitch([NotNull] this SwitchManager switchManager, [NotNull] string switchName)
    {
        // A direct cast; the protected wrapper turns a type mismatch into the fallback source
        // switch.
        return (SourceSwitch)switchManager.GetSwitch(switchName);
    }

    /// <summary>
    /// Retrieves a trace switch with the specified name.
    /// </summary>
    /// <param name="switchManager">
    /// The switch manager.
    /// </param>
    /// <param name="switchName">
    /// The switch name.
    /// </param>
    /// <exception cref="ConfigurationErrorsException">
    /// There is a problem with the configuration.
    /// </exception>
    /// <exception cref="InvalidCastException">
    /// Something is wrong with the configuration.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// The requested switch of the given name does not exist.
    /// </exception>
    [NotNull]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ConfigurationErrorsException))]
    [ThrowsAttribute(typeof(InvalidCastException))]
    [ThrowsAttribute(typeof(InvalidOperationException))]
    private static TraceSwitch GetTraceSwitch([NotNull] this SwitchManager switchManager, [NotNull] string switchName)
    {
        // A direct cast; a mismatch becomes InvalidCastException, which ProtectedGetTraceSwitch
        // catches.
        return (TraceSwitch)switchManager.GetSwitch(switchName);
    }
}
