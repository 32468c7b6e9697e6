using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides converter from expandable objects to string in the property grid control.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    internal class StaticObject : DynamicProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaticObject"/> class.
        /// </summary>
        /// <param name="type"><para>
        /// The type of the object.
        /// </para></param>
        public StaticObject([NotNull] Type type)
            : base()
        {
            // The type is checked for null before anything else uses it; an empty property set is
            // still valid.
            ContractUtils.RequiresNotNull(type, nameof(type));
        }
    }
}
