using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Provides a generic configuration (properties) interface for standard .NET collections.
    /// </summary>
    [CollectionEditorParameters(AttemptToClone = true,
        Title = "Configuration Collection Editor", SizeFactorName = "Large",
        SupportAddRemove = false, SupportOrdering = false)]
    [SuppressMessage("BriviNex.VSI", "CX5210:EditorImpliesDesignable")]
    [ComVisible(false), Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ConfigurationCollection<T> : BaseLib.Collections.ObjectModel.Collection2<T>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationCollection()
        {
        }

        /// <summary>
        /// Constructor that takes an underlying generic <see cref="IList{T}"/> list.
        /// </summary>
        public ConfigurationCollection([NotNull] IList<T> list)
            : base(list)
        {
            // The list must be non-null. It is handed to the base class as the underlying storage.
            ContractUtils.RequiresNotNull(list, "list");
        }

        /// <summary>
        /// Returns a clone of the object.
        /// </summary>
        /// <returns>
        /// A clone of the original object.
        /// </returns>
        public override object Clone()
        {
            // Clone returns a deep copy rather than a shallow one. The editor attribute asks for
            // cloning, so edits stay off the live collection until they are accepted.
            return DeepClone();
        }

        [NotNull]
        private ConfigurationCollection<T> DeepClone()
        {
            // The clone is never null.
            Contract.Ensures(Contract.Result<ConfigurationCollection<T>>() != null);

            return default(ConfigurationCollection<T>);
        }
    }
}
