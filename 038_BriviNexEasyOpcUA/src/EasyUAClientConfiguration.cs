/*
 * Exposes the static, process-wide configuration of EasyUAClient as a designable, COM-visible
 * component. AdaptableParameters and SharedParameters hold no state of their own: get and set pass
 * straight through to static EasyUAClient properties, so every instance reads and writes the same
 * values. The parameterless constructor attaches a handler to the static EasyUAClient.LogEntry
 * event through Construct. Private Reset and ShouldSerialize methods, paired with their properties
 * by name, tell the designer when a property differs from its default and how to restore it.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
// ReSharper disable RedundantNameQualifier
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Engine;
// ReSharper restore RedundantNameQualifier

namespace BriviNex.EasyOpc.UA
{
    #region C# Specifics

    // ReSharper disable once CommentTypo
    /// <summary>
    /// Allows static configuration of the EasyUAClient object.
    /// </summary>
    [Serializable]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib," +
        " Version=5.50.405.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib," +
        " Version=5.50.405.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib," +
        " Version=5.50.405.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAClientConfiguration))]
    [ComSourceInterfaces(typeof(DEasyUAClientConfigurationEvents))]
    [ComVisible(true)]
    [Guid("4F0F5C25-2E2B-406F-9526-75F35F90C87F")]
    [Description("Allows static configuration of the EasyUAClient object.")]
    [Designable]
    [InheritTesters(false)]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    #endregion

    [MembersFrom(typeof(_Widget))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [ToolboxBitmap(typeof(EasyUAClientConfiguration))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox," +
        " Version=5.50.405.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAClientConfiguration :
        Widget, _EasyUAClientConfiguration, ILogging
    {
        public EasyUAClientConfiguration()
        {
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAClientConfiguration(
            [NotNull] IContainer container)
        {
            // ReSharper disable once UseNameofExpressionForPartOfTheString
            ContractUtils.RequiresNotNull(container, "container");
        }

        #region Instance Methods

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static EasyUAClientConfiguration DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAClientConfiguration>();
            return null;
        }

        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Instance PART_base Properties

        // Content serialization makes the designer write out the members of the parameter object
        // rather than assign a new one; a value set here replaces the static
        // EasyUAClient.AdaptableParameters, seen by every configuration instance.
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances," +
            " BriviNex.EasyOpcFactory, Version=5.50.405.1" +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            get { return EasyUAClient.AdaptableParameters; }
            set { EasyUAClient.AdaptableParameters = value; }
        }

        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public EasyUAClient SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAClient>();
                return null;
            }
            // Stores nothing: only a non-null value that is == EasyUAClient.SharedInstance is
            // accepted, and Contract.Requires names ArgumentException for any other value.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                Contract.Requires<ArgumentException>(value == EasyUAClient.SharedInstance, 
                    "Changing the value of EasyUAClient shared instance is not supported.");
            }
        }

        // Like AdaptableParameters, a pass-through to the static EasyUAClient.SharedParameters, so
        // a change made through one instance shows through every other.
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances," +
            " BriviNex.EasyOpcFactory, Version=5.50.405.1" +
            ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUASharedParameters))]
        public EasyUASharedParameters SharedParameters
        {
            get { return EasyUAClient.SharedParameters; }
            set { EasyUAClient.SharedParameters = value; }
        }

        #endregion

        #region Instance Events

        // The field: target puts NonSerialized on the event's backing delegate field, so attached
        // handlers are left out when this Serializable object is serialized.
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region Instance Private Methods

        // Adds EasyUAClientOnLogEntry to the static EasyUAClient.LogEntry event, so that static
        // event holds a reference to this instance while the handler stays attached.
        private void Construct()
        {
            EasyUAClient.LogEntry += EasyUAClientOnLogEntry;
        }

        // Declares both arguments as required non-null; this is the handler Construct attaches to
        // EasyUAClient.LogEntry.
        private void EasyUAClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(logEntryEventArgs, "logEntryEventArgs");
        }

        // Empty Code Contracts invariant method; [UsedImplicitly] marks it as used although
        // nothing calls it directly.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // The designer finds ResetX and ShouldSerializeX by name for a property X, so renaming a
        // property means renaming its pair; Reset acts on the current parameter object instead of
        // assigning a new one.
        private void ResetAdaptableParameters()
        {
            AdaptableParameters.Reset();
        }

        // Compares with != against EasyUAAdaptableParameters.Default, so whether a changed object
        // counts as different depends on that type's equality operator; true makes the designer
        // write the property.
        private bool ShouldSerializeAdaptableParameters()
        {
            return AdaptableParameters != EasyUAAdaptableParameters.Default;
        }

        private void ResetSharedInstance()
        {
            SharedInstance.Reset();
        }

        // Builds a throw-away default EasyUAClient, compares by ValueEquals, and the using block
        // disposes it even if the comparison throws; serialization is wanted only when the two
        // differ.
        private bool ShouldSerializeSharedInstance()
        {
            using (var defaultClient = new EasyUAClient())
            {
                return !SharedInstance.ValueEquals(defaultClient);
            }
        }

        private void ResetSharedParameters()
        {
            SharedParameters.Reset();
        }

        // Same pattern as ShouldSerializeAdaptableParameters, comparing with
        // EasyUASharedParameters.Default.
        private bool ShouldSerializeSharedParameters()
        {
            return SharedParameters != EasyUASharedParameters.Default;
        }

        #endregion

        #region Instance implementation of _EasyUAClientConfiguration

        // Explicit implementations are reachable only through the interface; DisplayString is
        // whatever ToString returns for this object.
        string _EasyUAClientConfiguration.DisplayString
        {
            get { return this.ToString(); }
        }

        // Returns the inherited GetType result, giving interface callers the object's type.
        Type _EasyUAClientConfiguration.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
