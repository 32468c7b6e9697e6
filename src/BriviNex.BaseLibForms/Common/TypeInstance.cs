/*
 * Pairs a declared base type with an optional instance. CurrentInstanceType gives the instance's
 * runtime type, or BaseInstanceType while Instance is null. Example: base Control with a Button
 * instance gives Button, and with no instance gives Control.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class TypeInstance
    {
        public TypeInstance([NotNull] Type baseInstanceType, [CanBeNull] object? instance)
        {
            BaseInstanceType = baseInstanceType;
            Instance = instance;
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Type BaseInstanceType { get; }

        [CanBeNull]
        public object? Instance { get; set; }

        /// <summary>
        /// Computed on every read, so assigning Instance changes it immediately.
        /// </summary>
        [NotNull]
        public Type CurrentInstanceType => Instance?.GetType() ?? BaseInstanceType;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
