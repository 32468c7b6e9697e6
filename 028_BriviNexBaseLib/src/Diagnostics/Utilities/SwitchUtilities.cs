using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Provides a set of convenience methods to work with <see cref="System.Diagnostics.Switch"/> and its descendants.
    /// </summary>
    /// <remarks>
    /// Although the convenience methods offered for the <see cref="System.Diagnostics.BooleanSwitch"/> class,
    /// this class can be used for all implementations of <see cref="System.Diagnostics.Switch"/>.
    /// <para>
    /// This class provides methods operating only on <see cref="System.Diagnostics.BooleanSwitch"/> class
    /// in a special non-Trace version of methods. This is done to not intermingle these instruments
    /// with generic diagnostic switches to avoid interference.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class SwitchUtilities
    {
        #region Fields

        /// <summary>
        /// One lock guards both dictionaries, so lookup and registration appear atomic to other
        /// threads.
        /// </summary>
        [NotNull]
        private static readonly object Serialize = new object();
        [NotNull]
        private static readonly Dictionary<string, bool> PresetDictionary = new Dictionary<string, bool>();
        [NotNull]
        private static readonly Dictionary<string, Switch> SwitchDictionary = new Dictionary<string, Switch>();

        #endregion

        #region BooleanSwitch Utilities

        /// <summary>
        /// Defines a <b>BooleanSwitch</b> with the specified name so it can immediately be obtained
        /// via <see cref="GetBooleanSwitch"/> method, and even before it is explicitly obtained.
        /// </summary>
        /// <param name="switchName">The diagnostic switch name.</param>
        /// <param name="description">The diagnostic switch description, to be displayed by the user interface.</param>
        /// <param name="defaultValue">The default value for the switch, used when the switch is not enabled
        /// either in configuration or by a preset.</param>
        /// <remarks>
        /// This method must be called before <see cref="GetBooleanSwitch"/>.
        /// <para>
        /// This method provides similar functionality as
        /// <see cref="BooleanSwitch.BooleanSwitch(string,string,string)"/> constructor.
        /// </para>
        /// </remarks>
        public static void DefineBooleanSwitch([NotNull]string switchName, [NotNull]string description, bool defaultValue)
        {
            ContractUtils.RequiresNotNull(switchName, "switchName");
            ContractUtils.RequiresNotNull(description, "description");
            // These postconditions are read only by the contract tools and do not alter run-time
            // behavior.
            Contract.Ensures(1 <= SwitchDictionary.Count);
            Contract.Ensures(SwitchDictionary.Values != null);
            lock (Serialize)
            {
                // Redefining a name replaces the earlier switch, so callers that already hold the
                // old instance keep its state.
                SwitchDictionary[switchName] = new BooleanSwitch(switchName, description, defaultValue.ToOffOnString());
            }
        }

        /// <summary>
        /// Gets <i>true</i> if the <see cref="BooleanSwitch"/> with the specified name is enabled.
        /// </summary>
        /// <param name="switchName">Name of the <see cref="BooleanSwitch"/>.</param>
        /// <returns>A Boolean value indicating whether the specified switch is enabled.</returns>
        public static bool GetBooleanSwitch([NotNull]string switchName)
        {
            ContractUtils.RequiresNotNull(switchName, "switchName");
            Contract.Ensures(SwitchDictionary.Values != null);
            // An undefined name is created on first access, so this never fails for a missing
            // switch.
            return ObtainBooleanSwitch(switchName).Enabled;
        }

        /// <summary>
        /// Sets the <see cref="BooleanSwitch"/> with the specified name to the specified state.
        /// </summary>
        /// <param name="switchName">Name of the <see cref="BooleanSwitch"/>.</param>
        /// <param name="enabled">if set to <c>true</c>, the switch is enabled.</param>
        [SecuritySafeCritical]
        public static void SetBooleanSwitch([NotNull]string switchName, bool enabled)
        {
            ContractUtils.RequiresNotNull(switchName, "switchName");
            Contract.Ensures(SwitchDictionary.Values != null);
            // The change applies to the shared instance, so all later lookups of this name see it.
            ObtainBooleanSwitch(switchName).Enabled = enabled;
        }

        /// <summary>
        /// Looks up the specified <see cref="BooleanSwitch"/> based on its name.
        /// </summary>
        /// <param name="switchName">Name of the <see cref="BooleanSwitch"/>.</param>
        /// <returns><see cref="BooleanSwitch"/></returns>
        /// <remarks>
        /// This method is thread-safe, that is, it can safely be called concurrently from multiple threads to obtain a switch
        /// with the same name.
        /// </remarks>
        [NotNull]
        public static BooleanSwitch ObtainBooleanSwitch([NotNull]string switchName)
        {
            ContractUtils.RequiresNotNull(switchName, "switchName");
            ContractUtils.EnsuresNotNullResult<BooleanSwitch>();
            Contract.Ensures(SwitchDictionary.Values != null);
            lock (Serialize)
            {
                // Switch with this name defined?
                Switch foundSwitch;
                // The lookup and the creation below must share the lock, otherwise two threads
                // could register different instances under one name.
                if (SwitchDictionary.TryGetValue(switchName, out foundSwitch))
                {
                    // Yes, was it a BooleanSwitch?
                    var foundBooleanSwitch = foundSwitch as BooleanSwitch;
                    // A switch of another type under this name is an error rather than being
                    // replaced.
                    if (foundBooleanSwitch == null)
                        throw new InvalidOperationException(String.Format(Resource1.NotABooleanSwitch, switchName));
                }
                else
                {
                    // No, create one and register it.
                    var newPreset = PresetDictionary.ContainsKey(switchName);
                    // The preset dictionary's stored value is ignored: any preset key enables the
                    // switch, and an absent one leaves it off.
                    var newBooleanSwitch = new BooleanSwitch(switchName, newPreset ? "Preset" : "Default", newPreset.ToOffOnString());
                    SwitchDictionary[switchName] = newBooleanSwitch;
                }

                // Always return the version from the dictionary.
                var result = (BooleanSwitch)SwitchDictionary[switchName];
                // Returning the dictionary entry means every caller shares a single instance per
                // name.
                return result;
            }
        }

        #endregion

    }
}
