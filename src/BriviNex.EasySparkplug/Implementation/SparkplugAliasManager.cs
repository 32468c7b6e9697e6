/*
 * Keeps a two-way map between metric names and numeric aliases so that Sparkplug metrics can be
 * matched by either one, both when they arrive and when they go out. ReceiveMetric fills in a
 * missing name from a known alias, fills in a missing alias from a known name, or records a
 * pairing it is given. SendMetric records the aliases it is given, or looks them up, and in BIRTH
 * messages it draws new ones from a counter. It then drops either the name or the alias, depending
 * on MetricIdentificationMode. Both directions share the one map, and ClearMetrics empties it
 * without resetting the alias counter.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.EasySparkplug.Internal;

namespace BriviNex.EasySparkplug.Implementation
{
    internal class SparkplugAliasManager
    {
        public SparkplugMetricIdentificationMode MetricIdentificationMode { get; set; }

        public void ClearMetrics()
        {
            this._metricNameAliasBiDictionary.Clear();
        }

        /// <summary>
        /// Returns false only when the name is empty and the alias is missing or not in the map.
        /// For example, with "Temp"↔5 mapped, (null, 5) becomes ("Temp", 5) and returns true, while
        /// (null, 9) returns false and leaves both arguments unchanged.
        /// </summary>
        public bool ReceiveMetric([CanBeNull] ref string name, ref ulong? nullableAlias)
        {
            if (string.IsNullOrEmpty(name))
            {
                // Receive by alias
                if (nullableAlias != null && this._metricNameAliasBiDictionary.Inverse.TryGetValue(nullableAlias.Value, out var nameFromReverseLookup))
                {
                    name = nameFromReverseLookup;
                    return true;
                }
            }
            else
            {
                // Receive by Name
                if (nullableAlias == null)
                {
                    // A name with no known alias still counts as received: the name stays and the
                    // alias stays null.
                    if (this._metricNameAliasBiDictionary.TryGetValue(name, out var aliasFromForwardLookup))
                        nullableAlias = aliasFromForwardLookup;
                    return true;
                }
                else
                {
                    // An explicit alias overwrites whatever alias this name had before, so later
                    // sends and receives use the newest pairing.
                    this._metricNameAliasBiDictionary[name] = nullableAlias.Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only for a metric with no name. Every other path returns true after
        /// possibly rewriting the name and alias in place, so callers must use the ref values and
        /// not their own copies.
        /// </summary>
        public bool SendMetric(bool isBirthMessage, [CanBeNull] ref string name, ref ulong? nullableAlias)
        {
            // We do not send metrics without name.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            if (isBirthMessage)
            {
                // For BIRTH messages, we assign an alias to each metric, except the Node Control/Rebirth metric,
                // and we always keep the name
                if (name == SparkplugUtilities.NodeControlRebirthMetricName)
                {
                    // The Rebirth command is always identified by name and never gets an alias, in
                    // BIRTH and non-BIRTH messages alike.
                    nullableAlias = null;
                }
                else
                {
                    if (nullableAlias != null)
                    {
                        this._metricNameAliasBiDictionary[name] = nullableAlias.Value;
                    }
                    else
                    {
                        // Each BIRTH metric without an alias takes the next counter value. Because
                        // ClearMetrics leaves the counter alone, aliases keep rising across births
                        // instead of starting again.
                        var newAlias = (ulong)this._aliasCookieManager.NextLongCookieValue();
                        this._metricNameAliasBiDictionary[name ?? ""] = newAlias;
                        nullableAlias = newAlias;
                    }

                    // Send the name only, when so configured
                    if (MetricIdentificationMode == SparkplugMetricIdentificationMode.Name)
                        nullableAlias = null;
                }
            }
            else
            {
                // For other messages we strip the name and use alias instead - exept for the Node Control/Rebirth metric
                if (name == SparkplugUtilities.NodeControlRebirthMetricName)
                {
                    nullableAlias = null;
                }
                else
                {
                    // An alias passed by the caller replaces the mapped one. After that, Name mode
                    // drops the alias, Alias mode drops the name, and any other mode sends both.
                    if (nullableAlias != null)
                    {
                        this._metricNameAliasBiDictionary[name] = nullableAlias.Value;
                    }
                    else
                    {
                        if (this._metricNameAliasBiDictionary.TryGetValue(name, out ulong aliasFromForwardLookup))
                        {
                            // If the name was never mapped, the code returns early with the name
                            // kept and the alias null, skipping the mode rules below.
                            nullableAlias = aliasFromForwardLookup;
                        }
                        else
                        {
                            // The alias is not defined. We cannot use the name in a non-BIRTH message. Nothing else to do.
                            return true;
                        }
                    }

                    // Use name or alias
                    if (MetricIdentificationMode == SparkplugMetricIdentificationMode.Name)
                        nullableAlias = null;
                    else if (MetricIdentificationMode == SparkplugMetricIdentificationMode.Alias)
                        name = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Source of new aliases, started from zero and shared by all BIRTH messages for the
        /// lifetime of this instance.
        /// </summary>
        [NotNull]
        private readonly CookieManager _aliasCookieManager = CookieManager.CreateLong(0L);

        /// <summary>
        /// The name→alias map; its Inverse view serves lookups by alias in ReceiveMetric.
        /// </summary>
        [NotNull]
        private readonly BiDictionary<string, ulong> _metricNameAliasBiDictionary = new BiDictionary<string, ulong>();
    }
}
