namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.IOUtilities;
    using BriviNex.BaseLib.Instrumentation;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;
    using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
    using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

    #endregion

    /// <summary>
    /// Allows static configuration of the EasyAEClient object.
    /// </summary>
    [Serializable]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(EasyAEClientConfiguration))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Allows static configuration of the EasyAEClient object.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientConfiguration))]
    [ComSourceInterfaces(typeof(ComTypes.DEasyAEClientConfigurationEvents))]
    [ComVisible(true),
     Guid("E6D21611-6B20-4A3C-84C5-194A3C36D155"),
     CLSCompliant(true)
     ]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [BriviNex.BaseLib.Annotations.Designable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EasyAEClientConfiguration : Widget, _EasyAEClientConfiguration, ILogging
    {
        #region Construction

        /// <summary>
        ///   Creates new instance of the <see cref="EasyAEClientConfiguration" /> class.
        /// </summary>
        public EasyAEClientConfiguration()
        {
        }

        /// <summary>
        ///   Creates new instance of the <see cref="EasyAEClientConfiguration" /> class.
        /// </summary>
        /// <param name="container">
        ///   Container to which the new instance will belong.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyAEClientConfiguration([JetBrains.Annotations.NotNull] IContainer container)
        {
            // Only the precondition runs: a null container raises the contract failure, and the
            // container is not otherwise used here.
            ContractUtils.RequiresNotNull(container, "container");
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters))]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public EasyAEAdaptableParameters AdaptableParameters
        {
            // No instance field backs this property, so getting and setting act on the
            // process-wide EasyAEClient.AdaptableParameters.
            get { return EasyAEClient.AdaptableParameters; }
            set { EasyAEClient.AdaptableParameters = value; }
        }

        /// <summary>
        ///   A default, shared instance of the client object.
        /// </summary>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(false)]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public EasyAEClient SharedInstance
        {
            // ReSharper disable ValueParameterNotUsed
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClient>();
                return default(EasyAEClient);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // After the null check, only a value equal under == to EasyAEClient.SharedInstance
                // is accepted, and any other client fails with ArgumentException. Nothing is
                // assigned either way.
                Contract.Requires<ArgumentException>(value == EasyAEClient.SharedInstance,
                  "Changing the value of EasyAEClient shared instance is not supported.");
            }
            // ReSharper restore ValueParameterNotUsed
        }

        /// <summary>
        ///   Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyAESharedParameters))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public EasyAESharedParameters SharedParameters
        {
            // Forwards to the static EasyAEClient.SharedParameters, so a change here is seen by
            // every client using the shared level.
            get { return EasyAEClient.SharedParameters; }
            set { EasyAEClient.SharedParameters = value; }
        }

        #endregion

        #region Widget Overrides

        // The Widget clone override routes through the private DeepClone.
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ILogging Members

        /// <summary>
        ///   Raised for loggable entries originating in the OPC-A&amp;E client engine and
        ///   the EasyAEClient component.
        /// </summary>
        [field: NonSerialized]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
        [Description("Raised for loggable entries originating in the OPC-A&E client engine and the EasyAEClient component.")]
        public event LogEntryEventHandler LogEntry;

        #endregion


        #region Explicit Interface Implementation

        string _EasyAEClientConfiguration.DisplayString
        {
            // The COM interface's display text is simply the object's ToString result.
            get { return ToString(); }
        }

        Type _EasyAEClientConfiguration.GetType()
        {
            // Explicit implementation so COM callers can obtain the runtime type through the
            // interface; base.GetType gives the actual object type.
            return base.GetType();
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///   Performs a deep copy of this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [JetBrains.Annotations.NotNull]
        private EasyAEClientConfiguration DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClientConfiguration>();
            return default(EasyAEClientConfiguration);
        }

        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetAdaptableParameters()
        {
            // Reset mutates the shared parameters object in place, so it affects EasyAEClient
            // globally and not just this configuration.
            AdaptableParameters.Reset();
        }

        private bool ShouldSerializeAdaptableParameters()
        {
            // The property is persisted only when the current object differs from
            // EasyAEAdaptableParameters.Default under !=.
            return AdaptableParameters != EasyAEAdaptableParameters.Default;
        }

        private void ResetSharedInstance()
        {
            // Resets the object returned by SharedInstance in place instead of assigning a new
            // one, because the setter does not allow replacing the instance.
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A fresh EasyAEClient serves as the reference for default settings and is disposed by
            // the using block once compared.
            using (var standardInstance = new EasyAEClient())
            {
                // The shared instance is persisted only when its values differ from that freshly
                // built client's values.
                return !SharedInstance.ValueEquals(standardInstance);
            }
        }

        private void ResetSharedParameters()
        {
            // Like the adaptable parameters, this resets the global shared parameters object in
            // place.
            SharedParameters.Reset();
        }

        private bool ShouldSerializeSharedParameters()
        {
            // Serialized only when SharedParameters differs from EasyAESharedParameters.Default
            // under !=.
            return SharedParameters != EasyAESharedParameters.Default;
        }

        #endregion
    }

}
