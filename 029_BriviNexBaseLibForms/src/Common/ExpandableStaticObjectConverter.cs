using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Type converter that can create and expand a <see cref="StaticObject2"/> value, used to display static members
    /// of any kind of class.
    /// </summary>
    /// <remarks>
    /// This type converter is internal by intent. These are public types merely to make the type converter attached
    /// to only these public types, in order not to make its public nature "infectious".
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    internal class ExpandableStaticObjectConverter : TypeConverter
    {
        /// <summary>
        /// The context is not used, so a null context is accepted.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Any value that is not a StaticObject2, including null, gives a null type, and that
            // null is passed on to the utility.
            var valueAsStaticObject = value as StaticObject2;
            // Passing the type rather than an instance is what makes the expanded rows show static
            // members.
            return PropertyDescriptorUtilities.GetStaticPropertiesAndFields(valueAsStaticObject?.ObjectType, attributes, false, true);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
        {
            // This always returns true regardless of context, so every StaticObject2 shows an
            // expand box in the grid.
            return (true);
        }
    }
}
