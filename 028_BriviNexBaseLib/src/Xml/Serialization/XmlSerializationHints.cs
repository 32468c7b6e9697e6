using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Xml.Serialization
{
    /// <summary>
    /// Implements basic XML serialization hints.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class XmlSerializationHints : IXmlSerializationHints
    {
        // Note: We use Collection since it allows interactive editing
        /// <summary>
        /// Gets the collection of namespaces.
        /// </summary>
        [NotNull]
        public Collection<XmlQualifiedName> Namespaces
        {
            get
            {
                Contract.Ensures(Contract.Result<Collection<XmlQualifiedName>>() != null);
                // This returns the live collection rather than a copy, so callers add or remove
                // namespaces in place. The field is readonly and never null, as the invariant
                // states.
                return _namespaces;
            }
        }

        IEnumerable<XmlQualifiedName> IXmlSerializationHints.Namespaces
        {
            // The interface view hands out the same collection, so edits made through the public
            // property show up here too.
            get { return _namespaces; }
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable UnusedMember.Local, UnusedPrivateMember
        private void ObjectInvariant()
        {
            Contract.Invariant(_namespaces != null);
        }
        // ReSharper restore UnusedMember.Local, UnusedPrivateMember

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper restore FieldCanBeMadeReadOnly.Local
        private readonly Collection<XmlQualifiedName> _namespaces = new Collection<XmlQualifiedName>();
    }
}
