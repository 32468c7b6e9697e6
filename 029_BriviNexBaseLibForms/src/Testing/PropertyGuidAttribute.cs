/*
 * Attribute that tags a property with a Guid. The parameterless constructor makes a fresh random
 * Guid each time the attribute is instantiated, while the other constructor stores the Guid it is
 * given.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides a format-agnostic way to set GUID on a property descriptor.
    /// </summary>
#pragma warning disable 618
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning restore 618
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyGuidAttribute : Attribute
    {
        /// <summary>
        /// Guid.NewGuid gives each attribute instance a new value, and reflection builds new
        /// attribute instances on each query. Reading the same property twice can therefore yield
        /// different Guids, so pass an explicit Guid where the value must stay stable.
        /// </summary>
        public PropertyGuidAttribute()
        {
            Guid = Guid.NewGuid();
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        public PropertyGuidAttribute(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; private set; }
    }
}
