/*
 * Exposes the process-wide EasyUAClient shared instance and the inherited client parameter objects
 * through a sealed, COM-visible component that designers can place and serialize. Construction
 * only forwards to the base class, and a null container or source object is rejected before the
 * base constructor runs. The SharedInstance getter returns EasyUAClient.SharedInstance, and its
 * setter accepts only that same object, so the shared client can be edited through the property
 * but never replaced. The designer hooks reset the shared client in place and decide whether to
 * serialize it by comparing it with a freshly created default client. The explicit
 * _EasyUAClientManagement members adapt the class for COM callers, turning incoming null strings
 * into empty ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    // ReSharper disable once CommentTypo
    /// <summary>
    /// Allows static management and configuration of the <see cref="EasyUAClient"/> object.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUAClientManagement))]
    [ComSourceInterfaces(typeof(DEasyUAClientManagementEvents))]
    [ComVisible(true)]
    [Description("Allows static management and configuration of the EasyUAClient object.")]
    [Designable]
    [DisplayName("AlleRo Client Management")]
    [Guid("4F0F5C25-2E2B-406F-9526-75F35F90C87F")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Drawing.ToolboxBitmap(typeof(EasyUAClientManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAClientManagement : EasyUAClientManagementCore, _EasyUAClientManagement
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientManagement()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientManagement">Source object.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientManagement([NotNull] EasyUAClientManagement clientManagement)
            : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container of the component.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientManagement([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        #endregion

        /// <summary>
        /// Implements the cloning operation, same as <see cref="Clone()"/>, but returns the result already typed.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        [NotNull]
        private static EasyUAClientManagement DeepClone()
        {
            throw new System.NotSupportedException().SetErrorId("BriviNex.{5952CDEC}");
        }

        #region Properties

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Shared Instance")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        public EasyUAClient SharedInstance
        {
            [ThrowsNothing]
            get { return EasyUAClient.SharedInstance; }

            // Per these attributes, null fails with ArgumentNullException and any object other
            // than the current shared instance fails with ArgumentException.
            [Throws(typeof(ArgumentNullException))]
            [Throws(typeof(ArgumentException))]
            set
            {
                // The null check runs first, so a null value fails here and never reaches the
                // identity comparison below.
                Always.RequiresNotNull(value, nameof(value));
                // The comparison is by reference, so assigning the current shared instance passes
                // and changes nothing. An equal-valued copy is still rejected.
                Always.Requires(value == EasyUAClient.SharedInstance,
                    "Changing the value of EasyUAClient shared instance is not supported.");
            }
        }

        #endregion

        #region Common

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region _EasyUAClientManagement Interface Implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _EasyUAClientManagement.DisplayString
        {
            // COM callers get the same text as the managed ToString override.
            get { return ToString(); }
        }

        [ThrowsNothing]
        object _EasyUAClientManagement.GetServiceByName(string serviceTypeName)
        {
            // A null name from COM becomes an empty string, so the lookup always receives a
            // non-null name.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientManagement.CustomReference
        {
            [ThrowsNothing]
            get { return base.CustomReference; }

            // A null from COM is stored as an empty string, so the getter above never hands null
            // back through this interface.
            [ThrowsNothing]
            set { base.CustomReference = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _EasyUAClient _EasyUAClientManagement.SharedInstance
        {
            // The EasyUAClient is returned as its COM interface type _EasyUAClient, which the
            // class implements.
            get { return SharedInstance; }
        }

        [ThrowsNothing]
        private void ResetSharedInstance() // Referenced by component designer.
        {
            // The shared client is reset in place rather than replaced. Every holder of
            // EasyUAClient.SharedInstance therefore sees the reset values.
            SharedInstance.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeSharedInstance() // Referenced by component designer.
        {
            // The using block disposes the sample client once the comparison is done.
            using (var sample = new EasyUAClientCore())
            {
                // Returns true only when the shared client's values differ from those of a
                // default-constructed client, so an untouched shared instance is left out of
                // designer output.
                return !SharedInstance.ValueEquals(sample);
            }
        }

        Type _EasyUAClientManagement.GetType()
        {
            // Calls Object.GetType through base, which returns this object's runtime type,
            // EasyUAClientManagement.
            return base.GetType();
        } // COM interface member that conflicts with System.Object's.

        #endregion

        #region _EasyUAClientManagement Parameters

        EasyUAClientAdaptableParameters _EasyUAClientManagement.AdaptableParameters
        {
            // Reads and writes go straight to the inherited AdaptableParameters property, with
            // nothing added for COM callers.
            get { return AdaptableParameters; }
            set { AdaptableParameters = value; }
        }

        EasyUAClientSharedParameters _EasyUAClientManagement.SharedParameters
        {
            // Like AdaptableParameters above, this passes straight through to the inherited
            // SharedParameters property.
            get { return SharedParameters; }
            set { SharedParameters = value; }
        }

        #endregion
    }
}
