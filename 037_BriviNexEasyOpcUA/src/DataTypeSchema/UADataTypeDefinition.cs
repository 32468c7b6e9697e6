using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ObjectMetadata;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// An abstract type that provides metadata for custom OPC UA data types like structures and enumerations.
    /// </summary>

    #region Declarations - Attribute(s)

#pragma warning disable 618
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UADataTypeDefinition))]
    [ComVisible(false)]
    [Description("An abstract type that provides metadata for custom OPC UA data types like structures and enumerations.")]
    [Designable(true)]
    [Guid("B78F34AB-04DC-4587-8FA7-F9EE3B364516")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    #pragma warning restore 618

    #endregion
    public abstract class UADataTypeDefinition : Info, ComTypes._UADataTypeDefinition
    {
        #region Object lifecycle

        /// <summary>
        /// Creates a new instance of the object.
        /// </summary>

        protected UADataTypeDefinition()
        {
        }

        /// <summary>
        /// Serialization initialization.
        /// </summary>

        /// <param name="info">
        ///   Serialization information (needed for XML serialization).
        /// </param>
        /// <param name="context">
        ///   Streaming context (needed for XML serialization).
        /// </param>

        protected UADataTypeDefinition([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        /// <summary>
        /// Creates a new instance of the object by copying properties from another instance
        /// (copy constructor).
        /// </summary>

        /// <param name="dataTypeDefinition">
        ///   Another instance of the same type to copy the properties from.
        /// </param>

        protected UADataTypeDefinition([NotNull] UADataTypeDefinition dataTypeDefinition)
        {
            // The base default constructor runs here, not a copy constructor, because this type
            // holds no state of its own to copy; only the null check is enforced.
            Always.RequiresNotNull(dataTypeDefinition, nameof(dataTypeDefinition));
        }

        #endregion

        #region Implementation

        #pragma warning disable 618

        /// <summary>
        /// Creates a new instance of the object based on a SDK <see cref="Opc.Ua.DataTypeDefinition"/>
        /// instance.
        /// </summary>

        /// <param name="sdkDataTypeDefinition">
        ///   An OPC UA SDK <see cref="Opc.Ua.DataTypeDefinition"/> instance.
        /// </param>
        /// <param name="converter">
        ///   A converter to be used for applicable automatic type conversions.
        /// </param>

        internal UADataTypeDefinition([NotNull] Opc.Ua.DataTypeDefinition sdkDataTypeDefinition, [NotNull] UAConverter converter)
        {
        }

        #pragma warning restore 618

        #endregion

        #region Public operators - comparison

        /// <summary>
        /// Implements the equality operator == for the class.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the compared values are equal, <b>false</b> otherwise.
        /// </returns>

        public static bool operator ==([CanBeNull]UADataTypeDefinition? left, [CanBeNull]UADataTypeDefinition? right)
        {
            // Delegate to the Equals operation
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the inequality operator != for the class.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the compared values are not equal, <b>false</b> otherwise.
        /// </returns>

        public static bool operator !=([CanBeNull]UADataTypeDefinition? left, [CanBeNull]UADataTypeDefinition? right)
        {
            // Delegate to the Equals operation
            return !Equals(left, right);
        }

        #endregion

        #region Object identity methods - public

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        ///   The object to compare with the current object.
        /// </param>
        /// <returns>
        ///   <b>true</b> if the specified object is equal to the current object, otherwise <b>false</b>.
        /// </returns>

        public override bool Equals(object? obj)
        {
            // A null argument is never equal, which also lets the static Equals used by == and !=
            // handle null operands without reaching the typed overload.
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Exact runtime type match keeps equality symmetric: a base instance never equals a
            // derived one, even when all shared properties match.
            if (obj.GetType() != this.GetType())
                return false;

            // Dispatches to the protected overload, which derived classes hide with their own
            // typed Equals; this call always binds to the base version.
            return Equals((UADataTypeDefinition)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>

        public override int GetHashCode()
        {
            // Hashing stays with the base because equality adds no properties here; derived types
            // that add fields must also combine them into the hash.
            return base.GetHashCode();
        }

        #endregion

        #region Implementation of _UADataTypeDefinition

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataTypeDefinition.DisplayString { 
            // COM clients cannot call ToString directly, so the display text is exposed as a
            // property on the COM interface.
            get { return this.ToString(); } 
        }

        #endregion

        #region Object identity methods - protected

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object, otherwise <b>false</b>.
        /// </returns>

        protected bool Equals([NotNull] UADataTypeDefinition other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Equality is fully decided by the base because this class adds no fields; a derived
            // class adding fields must compare them in its own Equals.
            return base.Equals(other); /* There are no other properties to check. */
        }

        #endregion

        #region Implementation of COM interfaces

        /// <summary>
        /// Explicit implementation so COM callers see a GetType member on the interface, while .NET
        /// callers keep Object.GetType.
        /// </summary>
        Type ComTypes._UADataTypeDefinition.GetType()
        {
            return base.GetType();
        }
        #endregion
    }
}
