/*
 * ReferenceConverter tied to one component type; the parameterless constructor passes typeof(T),
 * so callers can pick the type through the generic argument.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    internal class ComponentReferenceConverter<T> : ReferenceConverter
    {
        public ComponentReferenceConverter()
            : this((typeof(T)))
        {
        }

        public ComponentReferenceConverter([NotNull] Type type)
            : base(type)
        {
            if (type == null) throw new ArgumentNullException("type");
        }
    }
}
