/*
 * Fixes the type a ReferenceConverter lists components for through the generic argument T, so
 * callers can supply just the type argument instead of passing a Type.
 */
namespace BriviNex.BaseLib.ComponentModel
{
    #region Using directives

    using System;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    internal class ComponentReferenceConverter<T> : ReferenceConverter
    {
        /// <summary>
        /// Passes typeof(T), so ComponentReferenceConverter&lt;IComponent&gt; behaves like new
        /// ComponentReferenceConverter&lt;IComponent&gt;(typeof(IComponent)).
        /// </summary>
        public ComponentReferenceConverter()
            : this(typeof(T))
        {
        }

        public ComponentReferenceConverter([NotNull] Type type)
            : base(type)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
        }
    }
}
