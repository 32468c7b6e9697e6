using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Dummy class causing a direct reference to BriviNex.TelraFen type library.
    /// Needed for Delphi type library importer.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Dummy class causing a direct reference to BriviNex.TelraFen type library. Needed for Delphi type library importer.")]

    public abstract class _DummyClassForTelraFenReference : _UANamespaceQualified
    {
        #region Public abstract properties

        /// <summary>
        /// A string identifying the Custom node.
        /// </summary>
        /// <remarks>
        /// Identifiers are used to address nodes within the address space. Reference Types, Data Variables, Objects and Methods require an identifier.
        /// </remarks>
        public abstract new string DisplayString { get; }

        /// <summary>
        /// Creates a copy of the EasyUAID.
        /// </summary>
        /// <returns>
        /// A new identical copy of the corresponding EasyUAID instance.
        /// </returns>
        public new abstract object Clone();

        /// <summary>
        /// Indicates whether specific namespace index is specified.
        /// </summary>
        /// <remarks>
        /// If True, it states that the <see cref="_UANamespaceQualified.NamespaceIndex" /> property is assigned. If False,
        /// the <see cref="_UANamespaceQualified.NamespaceIndex" /> property returns undetermined value.
        /// </remarks>
        public abstract new bool HasNamespaceIndex { get; }

        /// <summary>
        /// Indicates whether specific namespace URI string is specified.
        /// </summary>
        /// <remarks>
        /// If True, it states that the <see cref="_UANamespaceQualified.NamespaceUriString" /> property is assigned. If False,
        /// the <see cref="_UANamespaceQualified.NamespaceUriString" /> property returns undetermined value.
        /// </remarks>
        public abstract new bool HasNamespaceUriString { get; }

        /// <summary>
        /// Indicates if namespace URI is one of standard, OPC-defined namespaces (with URI starting with "http://opcfoundation.org/UA/").
        /// </summary>
        /// <remarks>
        /// If True, it states that the namespace URI part of this instance indicates an OPC-defined namespace. This is useful when
        /// testing whether the instance belongs to an OPC-specific namespace implicitly, not knowing its index.
        /// </remarks>
        public abstract new bool IsStandard { get; }

        /// <summary>
        /// An index of namespace the Custom node belongs to.
        /// </summary>
        public abstract new int NamespaceIndex { get; set; }

        /// <summary>
        /// An URI of namespace the Custom node belongs to.
        /// </summary>
        public abstract new string NamespaceUriString { get; set; }

        #endregion

        /// <summary>
        /// The interface declares its own GetType, so it is implemented explicitly. The unqualified
        /// call inside binds to Object.GetType and returns the runtime type of the derived
        /// instance. It does not recurse, because an explicit interface implementation cannot be
        /// called by its simple name. Removing this member would leave the interface member
        /// unimplemented, and the class would no longer compile.
        /// </summary>
        Type _UANamespaceQualified.GetType()
        {
            return GetType();
        }
    }
}
