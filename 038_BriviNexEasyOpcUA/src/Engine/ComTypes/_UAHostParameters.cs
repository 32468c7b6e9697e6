/*
 * Declares the dual COM interface for host-level client settings, which holds the list of
 * discovery endpoint URLs next to the common object members GetType, DisplayString, Clone and
 * StandardName. It carries no logic of its own. The Description attributes on the getters give
 * help text to COM browsers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the host level.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(_UAHostParametersContract))]
    [Description("Contains parameters that influence the behavior of the component on the host level.")]
    [Guid("A2020BCE-F738-4956-8021-2D603850BBB1")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAHostParameters
    {
        /// <summary>
        /// Declared here so COM clients, which see only interface members, can ask for the runtime
        /// type; CA1716 is suppressed because GetType is a Visual Basic keyword.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// Dispatch ID zero makes DisplayString the default member that late-bound clients read
        /// when they use the object as a value.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter is annotated never to return null even though the setter accepts null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The URLs of discovery endpoints that will be used for discovery tasks.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        StringCollection DiscoveryUriTemplateStrings
        {
            // StringCollection comes from the BaseLib Specialized namespace imported above, not
            // from System.Collections.Specialized.
            [Description("The URLs of discovery endpoints that will be used for discovery tasks.")]
            get;
            // The setter swaps in a whole collection, hence the CA2227 suppression; because null
            // is paired with ArgumentNullException, an empty collection is the way to have no
            // discovery URLs.
            set;
        }
    }
}
