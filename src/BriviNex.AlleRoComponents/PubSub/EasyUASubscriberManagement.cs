/*
 * Exposes configuration of the process-wide EasyUASubscriber shared instance as a COM-visible,
 * designer-friendly component. The SharedInstance property reads the static instance, and its
 * setter only checks that the value given is that same instance. ResetSharedInstance and
 * ShouldSerializeSharedInstance follow the ComponentModel Reset/ShouldSerialize naming convention,
 * so designers can reset the property and persist it only when it differs from defaults. Explicit
 * _IUASubscriberManagement members forward to this class's own or inherited members, turning null
 * strings from COM callers into empty strings.
 */
using System;
using System.CodeDom.Compiler;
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
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using _DUASubscriberManagementEvents = BriviNex.EasyOpc.UA.PubSub.ComTypes.DEasyUASubscriberManagementEvents;
using _IUASubscriberManagement = BriviNex.EasyOpc.UA.PubSub.ComTypes._EasyUASubscriberManagement;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Allows static management and configuration of the EasyUASubscriber object.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_IUASubscriberManagement))]
    [ComSourceInterfaces(typeof(_DUASubscriberManagementEvents))]
    [Guid("D272C305-B47E-4B3D-ACD8-CD21635756E4"), CLSCompliant(true)]
    [Description("Allows static management and configuration of the EasyUASubscriber object.")]
    [DisplayName("AlleRo Subscriber Management")]
    [ToolboxBitmap(typeof(EasyUASubscriberManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]

    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]

    public sealed class EasyUASubscriberManagement : EasyUASubscriberManagementCore, _IUASubscriberManagement
    {
        #region Construction

        /// <summary>
        /// Creates an instance of myself.
        /// </summary>
        public EasyUASubscriberManagement()
        {
        }

        /// <summary>
        /// Creates an instance of myself.
        /// </summary>
        public EasyUASubscriberManagement([NotNull] EasyUASubscriberManagement subscriberManagement) :
            base(subscriberManagement.PassThroughNonNull(nameof(subscriberManagement)))
        {
        }

        /// <summary>
        /// Creates an instance of myself.
        /// </summary>
        public EasyUASubscriberManagement([NotNull] System.ComponentModel.IContainer container) :
            base(container.PassThroughNonNull(nameof(container)))
        {
        }
        #endregion

        [NotNull]
        private static EasyUASubscriberManagement DeepClone()
        {
            throw new NotSupportedException().SetErrorId("BriviNex.{09DA78DA}");
        }

        #region Public properties

        /// <summary>
        /// A default, shared instance of the subscriber object.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Property cannot be set to "null" reference.
        /// </exception>
        [PropertyBehavior(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Category("Utility")]
        [Description("A default, shared instance of the subscriber object.")]
        [DisplayName("Shared Instance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyUASubscriber SharedInstance
        {
            get { return EasyUASubscriber.SharedInstance; }
            set
            {
                // Null is rejected first, matching the InvalidValue attribute that declares
                // ArgumentNullException for null.
                value.RequiresNotNull(nameof(value));
                // Nothing is stored. The check exists so that serializers writing the property
                // back with the same object pass, while any other instance fails this requirement.
                Always.Requires(value == EasyUASubscriber.SharedInstance, "Changing the value of EasyUASubscriber shared instance is not supported.");
            }
        }
        #endregion

        #region ICloneable implementation
        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region _IUASubscriberManagement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _IUASubscriberManagement.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        object _IUASubscriberManagement.GetServiceByName(string serviceTypeName)
        {
            // A null type name from a COM caller is replaced by an empty string, so the lookup
            // never receives null.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _IUASubscriberManagement.CustomReference
        {
            [ThrowsNothing]
            get { return CustomReference; }
            // A null assignment is stored as an empty string.
            [ThrowsNothing]
            set { CustomReference = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _EasyUASubscriber _IUASubscriberManagement.SharedInstance
        {
            // This returns the same object as the class property, converted to the
            // _EasyUASubscriber interface that COM clients use.
            get { return SharedInstance; }
        }

        private void ResetSharedInstance()
        {
            // This resets the global subscriber object, not a copy, so every user of
            // EasyUASubscriber.SharedInstance sees the reset values.
            this.SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A fresh default core serves only as a comparison baseline and is disposed as soon as
            // the using block ends.
            using (EasyUASubscriberCore defaultInstance = new EasyUASubscriberCore())
            {
                // The result is true when any value of the shared instance differs from a new
                // default. For example, an untouched shared instance yields false, and its content
                // is not serialized.
                return !this.SharedInstance.ValueEquals(defaultInstance);
            }
        }
        #endregion

        Type _IUASubscriberManagement.GetType()
        {
            // The interface declares its own GetType, so this explicit member forwards to the
            // inherited runtime-type lookup, which returns EasyUASubscriberManagement.
            return base.GetType();
        }

        /// <summary>
        /// This passes straight through to the inherited AdaptableParameters, so COM reads and
        /// writes affect the same object .NET callers see.
        /// </summary>
        EasyUASubscriberAdaptableParameters _IUASubscriberManagement.AdaptableParameters
        {
            get { return this.AdaptableParameters; }
            set { this.AdaptableParameters = value; }
        }

        /// <summary>
        /// Like AdaptableParameters, this forwards both get and set to the inherited
        /// SharedParameters without any null handling of its own.
        /// </summary>
        EasyUASubscriberSharedParameters _IUASubscriberManagement.SharedParameters
        {
            get { return this.SharedParameters; }
            set { this.SharedParameters = value; }
        }

    }
}
