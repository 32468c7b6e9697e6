using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer
{
    /// <summary>
    /// The class representing the set of OPC-A&amp;E Optimizer plug-in parameters.
    /// </summary>
    [Description("Contains parameters for OPC-A&E Optimizer plug-in.")]
    [DisplayName("OPC-A&E Optimizer Plug-in Parameters")]
    [Designable]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0EB8A7D3-006D-4A53-B903-250231A72299")]
    [ComDefaultInterface(typeof(ComTypes._AEOptimizerPluginParameters))]
    [Instances(typeof(AEOptimizerPluginParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [ComVisible(true)]
    public sealed class AEOptimizerPluginParameters :
        Parameters, ComTypes._AEOptimizerPluginParameters
    {
        /// <summary>
        /// Determines whether ProgID database is enabled.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether ProgID database is enabled.")]
        [DisplayName("Enable ProgID Database")]
        [PropertyBehavior(true)]
        public bool EnableServerDatabase { get; set; } = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEOptimizerPluginParameters()
        {
            // Reset sets the value already set by the initializer, so the default stays in one
            // method that can be called for reset.
            Reset();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="optimizerPluginParameters">The object to copy the data from.</param>
        public AEOptimizerPluginParameters([NotNull] AEOptimizerPluginParameters optimizerPluginParameters)
            : base(Always.PassThroughNonNull(optimizerPluginParameters, nameof(optimizerPluginParameters)))
        {
            // This check repeats the null check made for the base call. By this point it can no
            // longer fail.
            Always.RequiresNotNull(optimizerPluginParameters, nameof(optimizerPluginParameters));

            EnableServerDatabase = optimizerPluginParameters.EnableServerDatabase;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Info about serialization.</param>
        /// <param name="context">Serialization context.</param>
        private AEOptimizerPluginParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData.
            EnableServerDatabase = info.GetBoolean("EnableServerDatabase");
        }

        #region Default instance

        /// <summary>
        /// The default set of AE Optimizer plug-in parameters. Do not modify any property of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AEOptimizerPluginParameters Default => new AEOptimizerPluginParameters();

        #endregion

        #region Operators

        /// <summary>
        /// Compares for equality using the <see cref="Equals(AEOptimizerPluginParameters)"/> method.
        /// </summary>
        /// <param name="first">The left-hand side object.</param>
        /// <param name="second">The right-hand side object.</param>
        /// <returns>True if the two objects are equal.</returns>
        public static bool operator ==([CanBeNull] AEOptimizerPluginParameters first, [CanBeNull] AEOptimizerPluginParameters second)
        {
            // Reference equality handles both-null and same-instance cases before any null test or
            // member access.
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            if ((first is null) || (second is null))
            {
                return false;
            }
            return first.Equals(second);
        }

        /// <summary>
        /// Compares for inequality using the <see cref="Equals(AEOptimizerPluginParameters)"/> method.
        /// </summary>
        /// <param name="first">The left-hand side object.</param>
        /// <param name="second">The right-hand side object.</param>
        /// <returns>True if the two objects are not equal.</returns>
        public static bool operator !=([CanBeNull] AEOptimizerPluginParameters first, [CanBeNull] AEOptimizerPluginParameters second)
        {
            return !(first == second);
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Fully compares for equality.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns><see langword="true"/> if the passed object is considered equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            // This short-circuit for the same instance avoids the type check and the member
            // comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The check requires an exact runtime type match, so a derived or proxy type never
            // compares equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AEOptimizerPluginParameters)obj);
        }

        /// <summary>
        /// Compares for equality with a strongly-typed object.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns><see langword="true"/> if the passed object is considered equal.</returns>
        public bool Equals([CanBeNull] AEOptimizerPluginParameters other)
        {
            if (other is null)
            {
                return false;
            }
            // Unlike the subscription parameters, this includes base-class equality, so base state
            // such as StandardName takes part in comparison.
            return base.Equals(other) && other.EnableServerDatabase == EnableServerDatabase;
        }

        /// <summary>
        /// Gets the hashcode value of this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The base hash is combined so that instances equal under Equals (which includes base
            // state) hash alike. XOR with zero changes nothing.
            return base.GetHashCode() ^ EnableServerDatabase.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The display string is fixed and does not depend on the object's state. The COM
            // DisplayString returns this same text.
            return "DA Optimizer Parameters";
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// <see cref="Parameters.Clone"/>
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// <see cref="Parameters.GetObjectData" />
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("EnableServerDatabase", EnableServerDatabase);
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEOptimizerPluginParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEOptimizerPluginParameters.StandardName
        {
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        #region Explicitly implemented interfaces (experimental since v1.8 alpha 2). Helps hide these public methods.

        [EditorBrowsable(EditorBrowsableState.Never)]
        Type ComTypes._AEOptimizerPluginParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// <see cref="Parameters.ReadXmlElement" />
        /// </summary>
        /// <param name="reader"></param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The fallback of true must equal the default that the writer omits. Otherwise an
            // omitted element would read back as a different value.
            EnableServerDatabase = reader.ReadElementContentAsBooleanWithDefault("EnableServerDatabase", XmlNs, true);
        }

        /// <summary>
        /// <see cref="Parameters.WriteXmlElement" />
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The value is written only when it differs from true, so files carry the element only
            // for a disabled database.
            writer.WriteElementStringAsBooleanWithDefault("EnableServerDatabase", XmlNs, EnableServerDatabase, true);
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Private methods

        /// <summary>
        /// Create a clone using the copy constructor.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        private AEOptimizerPluginParameters DeepClone()
        {
            return new AEOptimizerPluginParameters(this);
        }

        /// <summary>
        /// Resets the object.
        /// </summary>
        private void Reset()
        {
            EnableServerDatabase = true;
        }

        #endregion
    }
}
