using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.BaseLib.Xml.Serialization
{
    /// <summary>
    /// Provides information that users of the XML serialization library may provide to enhance the behavior of the serialization.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Additional members may be defined to carry information specific to individual kinds of serialized objects.
    /// </para>
    /// </remarks>
    /// <seealso cref="MasterSerializer"/>
    [ComVisible(false)]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class XmlSerializationHints : IXmlSerializationHints
    {
        #region Public properties
        /// <summary>
        /// Gets list of XML namespaces that the serialization code should respect and use.
        /// </summary>
        /// <seealso cref="XmlQualifiedName"/>
        /// <remarks>
        /// This can be used e.g. to specify namespace prefix that should be used for a particular namespace.
        /// </remarks>
        [ItemNotNull]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public Collection<XmlQualifiedName> Namespaces
        {
            // Returns the same live collection every time. Callers fill it by adding to it; the
            // property itself cannot be replaced.
            get { return _namespaces; }
        }

        /// <summary>
        /// Gets list of XML namespaces that the serialization code should respect and use.
        /// </summary>
        /// <seealso cref="XmlQualifiedName"/>
        /// <remarks>
        /// This can be used e.g. to specify namespace prefix that should be used for a particular namespace.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        IEnumerable<XmlQualifiedName> IXmlSerializationHints.Namespaces
        {
            // Exposes the same instance, so entries added later through Namespaces are also seen
            // through the interface.
            get { return _namespaces; }
        }
        #endregion

        #region Object invariant
        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Fields
        /// <summary>
        /// Created once per instance and never null, so both properties return it without checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private readonly Collection<XmlQualifiedName> _namespaces = new Collection<XmlQualifiedName>();
        #endregion
    }
}
