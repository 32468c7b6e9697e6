/*
 * Lets designers turn a server leaf of type TServerLeaf into constructor-call code and back.
 * ConvertTo picks, from the leaf's name and access rights, the shortest matching public
 * constructor and wraps it in an InstanceDescriptor. A null leaf becomes an empty string, and
 * ConvertFrom turns an empty string back into a leaf built with the parameterless constructor, so
 * the two directions round-trip.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <exclude />
    internal class DAServerLeafConverter<TServerLeaf> : ExpandableObjectConverter
        where TServerLeaf : DAServerLeaf, new()
    {
        #region Public Methods

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor lets designer serialization ask ConvertTo for a
            // constructor call instead of a plain value.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var stringValue = value as string;
            // Only the empty string is handled here; null and non-empty strings fall through to
            // the base converter.
            if ((stringValue != null) && (stringValue.Length == 0))
            {
                return new TServerLeaf();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            var typedValue = value as TServerLeaf;
            // A null value passes this test and is handled below; any other object that is not a
            // TServerLeaf throws, with both types in the message.
            if ((value != null) && (typedValue == null))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.DAServerLeafConverter_ConvertTo_NotADAServerLeaf, typeof (TServerLeaf), value.GetType()), nameof(value));
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // The empty string is what ConvertFrom turns back into a fresh leaf.
                    return string.Empty;
                }

                // E.g. default rights with name "" use the parameterless constructor, default
                // rights with name "Temp" use the (string) one, and other rights use (string,
                // DAAccessRight) even when the name is empty.
                if (typedValue.AccessRights == DAServerLeaf.DefaultAccessRights)
                {
                    if (string.IsNullOrEmpty(typedValue.Name))
                    {
                        // We use the parameterless constructor.
                        ConstructorInfo oneWayParameterlessConstructor = typeof(TServerLeaf).GetConstructor(Type.EmptyTypes);
                        // GetConstructor returns null when TServerLeaf has no public constructor
                        // of that signature.
                        return new InstanceDescriptor(oneWayParameterlessConstructor, new object[0]);
                    }
                    else
                    {
                        // We use the constructor with name.
                        ConstructorInfo oneWayStringConstructor
                            = typeof(TServerLeaf).GetConstructor(new[] { typeof(string) });
                        return new InstanceDescriptor(oneWayStringConstructor, new object[] { typedValue.Name });
                    }
                }
                else
                {
                    // We use the constructor with name and access rights.
                    ConstructorInfo oneWayStringConstructor
                        = typeof(TServerLeaf).GetConstructor(new[] {typeof(string), typeof(DAAccessRight)});
                    return new InstanceDescriptor(oneWayStringConstructor, new object[] { typedValue.Name, typedValue.AccessRights });
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
