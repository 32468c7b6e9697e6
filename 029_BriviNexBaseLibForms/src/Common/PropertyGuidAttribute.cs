using System;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Indicates GUID of a property.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    internal sealed class PropertyGuidAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        public PropertyGuidAttribute()
        {
            // Each attribute instance made this way gets a fresh, distinct identifier.
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the attribute class.
        /// </summary>
        /// <param name="guid">Guid.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        public PropertyGuidAttribute(Guid guid)
        {
            // A fixed identifier stays the same across runs, unlike the parameterless form.
            Guid = guid;
        }

        #region Properties

        /// <summary>
        /// Globally unique identifier (GUID).
        /// </summary>
        public Guid Guid { get; private set; }

        #endregion
    }
}
