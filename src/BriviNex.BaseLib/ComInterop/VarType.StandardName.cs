using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComInterop
{
    public sealed partial class VarType
    {
        /// <summary>
        /// A symbolic name of the current VarType if it has a standard name (the name of a <see cref="VarTypes"/>
        /// member, e.g. "I2" or "ArrayOfI4"). Empty otherwise.
        /// </summary>
        /// <exception cref="ArgumentException">The name set is not a standard name.</exception>
        [Description("A symbolic name of the current VarType if it has a standard name. Empty otherwise.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [NotNull]
        public string StandardName
        {
            get => StandardNamedValues.FindName(InternalValue, out string name) ? name ?? "" : "";
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // An empty name stands for "no standard name", and leaves the value unchanged.
                if (value.Length == 0)
                    return;
                if (!StandardNamedValues.FindValue(value, out object internalValue) || !(internalValue is VarTypes))
                    throw new ArgumentException($"\"{value}\" is not a standard name of a VarType.", nameof(value));
                InternalValue = (VarTypes)internalValue;
            }
        }

        /// <summary>
        /// Returns the VarType of the elements encompassed by the current array.
        /// </summary>
        /// <returns>
        /// The VarType of the array elements, or <c>null</c> if the current VarType is not an array.
        /// </returns>
        [Description("Returns the VarType of the elements encompassed by the current array.")]
        [CanBeNull]
        public VarType GetElementType()
        {
#pragma warning disable 618 // VarTypes.Array is the array flag itself
            return IsArray ? new VarType(NumericalValue & ~(int)VarTypes.Array) : null;
#pragma warning restore 618
        }
    }
}
