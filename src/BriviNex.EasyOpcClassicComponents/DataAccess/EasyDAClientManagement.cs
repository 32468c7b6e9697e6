/*
 * Gives designer and COM access to management settings for the EasyDAClient, through a sealed
 * component derived from EasyDAClientManagementCore. Most settings live in the base class, and the
 * explicit _EasyDAClientManagement members forward to it, turning null strings from COM callers
 * into empty strings. SharedInstance is not stored per object: it reads the static
 * EasyDAClient.SharedInstance, so resetting it or deciding whether to serialize it always acts on
 * that one process-wide client. Clone builds its copies through the copy constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Allows static management configuration of the <see cref="EasyDAClient"/> object.
    /// </summary>
    /// <seealso cref="EasyDAClient"/>
    [Serializable]
    [DesignableAttribute]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAClientManagement))]
    [ComSourceInterfaces(typeof(DEasyDAClientManagementEvents))]
    [ComVisible(true)]
    [DisplayName("Easy OPC-DA Client Management")]
    [Description("Allows static management configuration of the EasyDAClient object.")]
    [ToolboxBitmap(typeof(EasyDAClientManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("9E15DD64-80EF-4D69-85A0-C3CFECC89514")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyDAClientManagement : EasyDAClientManagementCore, _EasyDAClientManagement
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyDAClientManagement()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientManagement">Component from which to copy initialization information for class instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="clientManagement"/> parameter is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyDAClientManagement([NotNull] EasyDAClientManagement clientManagement)
            : base((EasyDAClientManagementCore)Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">
        /// The <see cref="T:System.ComponentModel.IContainer"/> to which the component will add itself.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="container"/> parameter is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyDAClientManagement([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        // SharedInstance

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        /// <exception cref="ArgumentNullException">Setting value to <see langword="null"/>.</exception>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DisplayName("Shared Instance")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public EasyDAClient SharedInstance
        {
            [ThrowsNothing]
            get
            {
                // Every EasyDAClientManagement object returns the same static client, so changes
                // made through this property are seen by all of them.
                return EasyDAClient.SharedInstance;
            }

            [Throws(typeof(ArgumentException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The setter stores nothing and only validates, so null fails here with
                // ArgumentNullException before the identity check runs.
                Always.RequiresNotNull(value, nameof(value));
                // Only the current shared instance, compared with ==, is accepted, and assigning
                // it back changes nothing; any other client throws, so the shared client cannot be
                // replaced through this property.
                Always.Requires(value == EasyDAClient.SharedInstance,
                    "Changing the value of EasyDAClient shared instance is not supported.");
            }
        }

        /// <summary>
        /// Overrides the base Clone with a copy of the concrete sealed type, so the object result
        /// can be cast back to EasyDAClientManagement.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // DeepClone makes the copy through the copy constructor, so Clone does not throw.
            return this.DeepClone();
        }

        #region ComTypes._EasyDAClientManagement

        #region OLE Automation interface wrapping methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _EasyDAClientManagement.DisplayString
        {
            get
            {
                // COM clients read the same text that ToString gives on the .NET side.
                return this.ToString();
            }
        }

        [ThrowsNothing]
        object _EasyDAClientManagement.GetServiceByName(string serviceTypeName)
        {
            // A null name from COM is passed on as an empty string, so the lookup never receives
            // null.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        Type _EasyDAClientManagement.GetType()
        {
            // Object.GetType returns the runtime type, EasyDAClientManagement, and this member
            // makes it reachable through the COM interface.
            return base.GetType();
        }

        #endregion

        #region OLE Automation interface wrapping typed properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClientManagement.CustomReference
        {
            [ThrowsNothing]
            get
            {
                return this.CustomReference;
            }

            [ThrowsNothing]
            set
            {
                // Null from COM is stored as an empty string, so the property is never set to null
                // through this interface.
                this.CustomReference = value ?? "";
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _EasyDAClient _EasyDAClientManagement.SharedInstance
        {
            get
            {
                // The interface offers no setter, so COM callers can read the shared client but
                // never reach the validating .NET setter.
                return this.SharedInstance;
            }
        }

        EasyDAAdaptableParameters _EasyDAClientManagement.AdaptableParameters
        {
            get
            {
                // This property and the two below pass values to the base class unchanged, without
                // the null-to-empty substitution applied to the string members.
                return base.AdaptableParameters;
            }

            set
            {
                base.AdaptableParameters = value;
            }
        }

        EndpointDescriptor _EasyDAClientManagement.ServiceProviderEndpointDescriptor
        {
            get
            {
                return base.ServiceProviderEndpointDescriptor;
            }

            set
            {
                base.ServiceProviderEndpointDescriptor = value;
            }
        }

        EasyDASharedParameters _EasyDAClientManagement.SharedParameters
        {
            get
            {
                return base.SharedParameters;
            }

            set
            {
                base.SharedParameters = value;
            }
        }

        #endregion

        #endregion

        // DeepClone method

        /// <summary>
        /// Makes a copy of the object, which is not based on the origin object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyDAClientManagement DeepClone()
        {
            // The copy constructor rejects null, but this is never null here, so the copy does not
            // throw.
            return new EasyDAClientManagement(this);
        }


        // ResetSharedInstance method for shared parameters

        [ThrowsNothing]
        private void ResetSharedInstance()
        {
            // Named after the property so the component model finds it as the Reset method for
            // SharedInstance; it resets the static shared client itself, so every user of
            // EasyDAClient.SharedInstance sees the change.
            SharedInstance.Reset();
        }


        /// <summary>
        /// Paired with ResetSharedInstance under the component model naming convention; the
        /// designer writes SharedInstance only when this returns true.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeSharedInstance()
        {
            // A freshly constructed EasyDAClientCore is the default to compare against, and the
            // using block disposes it after the comparison.
            using (EasyDAClientCore emptyDaClient = new EasyDAClientCore())
            {
                // Returns true when the shared client's values differ from that default, and false
                // when it still matches a new client.
                return !this.SharedInstance.ValueEquals(emptyDaClient);
            }
        }
    }
}
