#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.ObjectModel;

using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// A generic strongly-typed non-thread-safe collection of items, used for configuration tree purposes,
    /// implementing the <see cref="IEnumerable{T}"/> interface.
    /// </summary>
    /// <typeparam name="T">The type of element to store in the collection.</typeparam>
    [PublicAPI]
    [Serializable]
    [ComVisible(false)]
    [CollectionEditorParameters(
        AttemptToClone = true,
        SizeFactorName = "Large",
        SupportAddRemove = false,
        SupportOrdering = false,
        Title = "Configuration Collection Editor")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.51.465.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ConfigurationCollection<T> : Collection2<T>
    {
        /// <summary>
        /// Initializes an instance of the <see cref="ConfigurationCollection{T}"/> class.
        /// </summary>
        public ConfigurationCollection()
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="ConfigurationCollection{T}"/> class that contains
        /// elements copied from the specified collection and that has sufficient capacity to accommodate
        /// the number of elements copied.
        /// </summary>
        public ConfigurationCollection([NotNull] IList<T> list)
            : base(list.PassThroughNonNull("list"))
        {
        }

        /// <summary>
        /// Creates and returns a copy (clone) of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            // Overrides the base copy so a clone never shares item instances with this collection;
            // each element is copied through DeepClone instead.
            return DeepClone();
        }

        #region Private methods

        /// <summary>
        /// Always returns a new instance, never this one.
        /// </summary>
        [NotNull]
        private ConfigurationCollection<T> DeepClone()
        {
            // Each item is copied with WeakClone and cast back to T, and the copies go into a new
            // list, so editing an item in the clone leaves the source untouched. The cast throws
            // if WeakClone returns an object that is not a T. Order and count follow this
            // collection; an empty collection yields an empty clone.
            return new ConfigurationCollection<T>(this.Select(
                arg => (T) arg.WeakClone()).ToList());
        }

        #endregion
    }
}
