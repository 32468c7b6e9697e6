using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BaseLibIComType = BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDefinition;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using System.Diagnostics;
using UADataTypeDefinitionComType = BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDefinition;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// An abstract type that provides metadata for custom OPC UA data types like structures and enumerations.
    /// </summary>
    /// <related type="UADataTypeSchema"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(BaseLibIComType))]
    [Guid("B78F34AB-04DC-4587-8FA7-F9EE3B364516")]
    [Designable]
    [Description("An abstract type that provides metadata for custom OPC UA data types like structures and enumerations.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(false)]
    public abstract class UADataTypeDefinition : Info, UADataTypeDefinitionComType
    {
        // ------------------------------------------------------------------

        #region Constructors

        /// <summary>
        /// An overridable constructor to be utilized by descendant classes only.
        /// </summary>
        protected UADataTypeDefinition()
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <remarks>
        /// The constructor is required for .NET serialization but is of little practical use at the moment because this
        /// immutable class has no mutable fields to deserialize into.
        /// </remarks>
        protected UADataTypeDefinition([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        /// <summary>
        /// Constructor to be utilized by descendant classes only.
        /// </summary>
        /// <param name="dataTypeDefinition">A source instance. The object itself does not have any properties.</param>
        protected UADataTypeDefinition([NotNull] UADataTypeDefinition dataTypeDefinition)
        {
            // The base has no state of its own to copy. The source is only checked for null, so
            // derived copy constructors fail early on a null source.
            dataTypeDefinition.RequiresNotNull(nameof(dataTypeDefinition));
        }
        #endregion

        // ------------------------------------------------------------------

        #region Operators

        /// <summary>
        /// The equality operator. Checks whether two instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UADataTypeDefinition left, [CanBeNull] UADataTypeDefinition right)
        {
            // The static object.Equals handles null on either side (two nulls are equal) and
            // otherwise calls the virtual Equals on the left operand.
            return Equals(left, right);
        }

        /// <summary>
        /// The non-equality operator. Checks whether two instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UADataTypeDefinition left, [CanBeNull] UADataTypeDefinition right)
        {
            // This is always the exact negation of ==, so both operators agree for null operands
            // too.
            return !Equals(left, right);
        }
        #endregion

        // ------------------------------------------------------------------

        #region Object methods

        /// <summary>
        /// Compares the object for equality with another object.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Only instances of the exact same runtime type can be equal; a derived definition
            // never equals a different derived type.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UADataTypeDefinition)obj);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the base, which keeps it consistent with Equals, since equality
            // here is also decided by the base.
            return base.GetHashCode();
        }
        #endregion

        // ------------------------------------------------------------------

        #region Explicit _UADataTypeDefinition Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string UADataTypeDefinitionComType.DisplayString => ToString();
        /// <summary>
        /// Gets the type of this instance.
        /// </summary>
        Type UADataTypeDefinitionComType.GetType()
        {
            // The call is explicitly to base.GetType because this interface method has the same
            // name as Object.GetType.
            return base.GetType();
        }
        #endregion

        // ------------------------------------------------------------------

        #region Protected methods

        /// <summary>
        /// Compares this instance for equality with another instance of the same type.
        /// </summary>
        protected bool Equals([NotNull] UADataTypeDefinition other)
        {
            // With no fields at this level, equality is decided by the base class comparison
            // alone.
            other.RequiresNotNull(nameof(other));
            return base.Equals(other);
        }
        #endregion
    }
}
