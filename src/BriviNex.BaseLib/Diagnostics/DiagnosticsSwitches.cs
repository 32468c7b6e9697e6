using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Diagnostics
{
    /// <summary>
    /// Diagnostics switches.
    /// </summary>
    [ComVisible(false)]
    public static class DiagnosticsSwitches
    {
        /// <summary>
        /// Every read and write of both dictionaries happens inside a lock on this object, because
        /// the dictionaries themselves are not synchronized.
        /// </summary>
        [NotNull] private static readonly object Serialize = new object();
        /// <summary>
        /// Holds values set for switch names that do not have a switch yet. An entry is read when
        /// the switch is created and is never removed afterwards.
        /// </summary>
        [NotNull] private static readonly Dictionary<string, bool> PresetDictionary = new Dictionary<string, bool>();

        /// <summary>
        /// Maps each switch name to its single switch instance. A name is added at most once,
        /// because both DefineBooleanSwitch and ObtainBooleanSwitch check for it first under the
        /// lock.
        /// </summary>
        [NotNull] private static readonly Dictionary<string, Switch> SwitchDictionary = new Dictionary<string, Switch>();

        /// <summary>
        /// Defines a new boolean switch.
        /// </summary>
        /// <param name="switchName">the name of the switch.</param>
        /// <param name="description">the description of the switch.</param>
        /// <param name="defaultValue">default value of the switch.</param>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="switchName"/> is <b>null</b>.</exception>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="description"/> is <b>null</b>.</exception>
        /// <exception cref="System.InvalidOperationException">A switch with the specified name already exists.</exception>
        public static void DefineBooleanSwitch([NotNull] string switchName, [NotNull] string description, bool defaultValue)
        {
            Contract.Requires<ArgumentNullException>(switchName != null, nameof(switchName));
            Contract.Requires<ArgumentNullException>(description != null, nameof(description));
            Contract.Ensures(1 <= SwitchDictionary.Count);
            Contract.Ensures(SwitchDictionary.Values != null);

            lock (Serialize)
            {
                // Make sure we are not redefining a switch
                if (SwitchDictionary.ContainsKey(switchName))
                {
                    // Once a switch exists under a name, even one created implicitly by
                    // GetBooleanSwitch or ObtainBooleanSwitch, defining that name throws. Callers
                    // must therefore define a switch before its first read.
                    throw new InvalidOperationException("A switch with the specified name already exists.");
                }

                // See if the switch is in the preset list
                if (PresetDictionary.TryGetValue(switchName, out bool presetValue))
                {
                    // A value preset through SetBooleanSwitch overrides the caller's default. For
                    // example, SetBooleanSwitch("x", true) followed by DefineBooleanSwitch("x",
                    // ..., false) creates "x" enabled.
                    defaultValue = presetValue;
                }

                // Create the switch and add it to the switch dictionary
                var aSwitch = new BooleanSwitch(switchName, description, defaultValue.ToString());

                // Add it to our dictionary
                SwitchDictionary.AddNew(switchName, aSwitch);
            }
        }

        /// <summary>
        /// Gets a boolean switch.
        /// </summary>
        /// <param name="switchName">the name of the switch.</param>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="switchName"/> is <b>null</b>.</exception>
        /// <returns>the value of the switch.</returns>
        /// <remarks>
        /// If the named switch does not exist, a dummy switch with the given name is created and added to the
        /// switches dictionary. This permits to reference switches which will be defined later.
        /// </remarks>
        public static bool GetBooleanSwitch([NotNull] string switchName)
        {
            Contract.Requires<ArgumentNullException>(switchName != null, nameof(switchName));
            Contract.Ensures(SwitchDictionary.Values != null);

            // Reading an undefined name creates and registers the switch as a side effect, so
            // reads can change the registry.
            return ObtainBooleanSwitch(switchName).Enabled;
        }

        /// <summary>
        /// Given a boolean switch name, sets its value.
        /// </summary>
        /// <param name="switchName">the name of the switch.</param>
        /// <param name="enabled">the value of the switch.</param>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="switchName"/> is <b>null</b>.</exception>
        /// <exception cref="System.ArgumentException">The switch under the given name is not a boolean switch.</exception>
        [SecuritySafeCritical]
        public static void SetBooleanSwitch([NotNull] string switchName, bool enabled)
        {
            Contract.Requires<ArgumentNullException>(switchName != null, nameof(switchName));
            Contract.Ensures(SwitchDictionary.Values != null);

            lock (Serialize)
            {
                // Find in the dictionary switches
                if (SwitchDictionary.TryGetValue(switchName, out Switch aSwitch))
                {
                    // Set the value of the switch
                    Contract.Assume(aSwitch != null);
                    // The registry is typed as Switch, so a non-boolean entry is rejected instead
                    // of cast.
                    if (!(aSwitch is BooleanSwitch booleanSwitch))
                    {
                        throw new ArgumentException(Resource1.NotABooleanSwitch, nameof(switchName));
                    }

                    booleanSwitch.Enabled = enabled;
                }
                else
                {
                    // Add it to our dictionary
                    PresetDictionary[switchName] = enabled;
                }
            }
        }

        /// <summary>
        /// Given a boolean switch name, obtains the switch, creating it if it does not exist.
        /// </summary>
        /// <param name="switchName">the name of the switch.</param>
        /// <exception cref="System.ArgumentNullException">Argument <paramref name="switchName"/> is <b>null</b>.</exception>
        /// <exception cref="System.ArgumentException">The switch under the given name is not a boolean switch.</exception>
        /// <returns>The <see cref="Switch"/> of the given name.</returns>
        [NotNull]
        public static BooleanSwitch ObtainBooleanSwitch([NotNull] string switchName)
        {
            Contract.Requires<ArgumentNullException>(switchName != null, nameof(switchName));
            Contract.Ensures(Contract.Result<BooleanSwitch>() != null);
            Contract.Ensures(SwitchDictionary.Values != null);

            Switch aSwitch;
            lock (Serialize)
            {
                // Find in the dictionary of switches
                if (!SwitchDictionary.TryGetValue(switchName, out aSwitch))
                {
                    Contract.Assume(!SwitchDictionary.ContainsKey(switchName));
                    string description = string.Format(CultureInfo.CurrentCulture, "On/off switch.");
                    // If no preset exists, presetValue stays false, so an implicitly created
                    // switch starts disabled.
                    PresetDictionary.TryGetValue(switchName, out bool presetValue);
                    // bool.ToString gives "True" or "False", which is passed as the switch's
                    // default value string.
                    aSwitch = new BooleanSwitch(switchName, description, presetValue.ToString());
                    SwitchDictionary.AddNew(switchName, aSwitch);
                }
            }
            Contract.Assume(aSwitch != null);
            // The type check runs after the lock is released, which is possible because an entry
            // is never replaced once added.
            if (!(aSwitch is BooleanSwitch booleanSwitch))
            {
                throw new ArgumentException(Resource1.NotABooleanSwitch, nameof(switchName));
            }
            return booleanSwitch;
        }

        [ContractInvariantMethod]
        private static void ObjectInvariant()
        {
            Contract.Invariant(PresetDictionary != null);
            Contract.Invariant(Serialize != null);
            Contract.Invariant(SwitchDictionary != null);
            Contract.Invariant(SwitchDictionary == null ||
                               Contract.ForAll(SwitchDictionary.Values, sw => sw != null));
        }
    }
}
