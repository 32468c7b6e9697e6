/*
 * Lets a ReferenceConverter take its referenced type from the generic argument T, so the
 * parameterless constructor passes typeof(T) and a TypeConverter attribute can name a closed type
 * without arguments.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
    /// <summary>A type converter for <see cref="IComponent"/>-derived types.</summary>
    internal class ComponentReferenceConverter<T> : ReferenceConverter
    {
        /// <summary>Constructor. </summary>
        public ComponentReferenceConverter()
            : this(typeof(T))
        {
        }

        /// <summary>Constructor.</summary>
        public ComponentReferenceConverter([NotNull] Type type)
            : base(type)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
        }
    }
}
