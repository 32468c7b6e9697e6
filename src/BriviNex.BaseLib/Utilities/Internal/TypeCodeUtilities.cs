using System;
using System.ComponentModel;
using System.Diagnostics;
using Text = System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// TypeCode utilities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TypeCodeUtilities
    {
        #region Public methods

        /// <summary>
        /// Gets a <see cref="TypeCode"/> from a <see cref="Type"/>.
        /// </summary>
        [ThrowsNothing]
        public static TypeCode FromType([CanBeNull] Type type)
        {
            // A null type yields TypeCode.Empty. Enums report the type code of their underlying
            // type.
            return Type.GetTypeCode(type);
        }

        /// <summary>
        /// Gets a <see cref="TypeCode"/> from a value.
        /// </summary>
        [ThrowsNothing]
        public static TypeCode FromValue([CanBeNull] object value)
        {
            return FromType(value?.GetType());
        }

        /// <summary>
        /// Gets a .NET <see cref="Type"/> from a <see cref="TypeCode"/> value.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(InvalidEnumArgumentException))]
        public static Type GetType(TypeCode typeCode)
        {
            // TypeCode values run from 0 to 18 and index ConvertTypes directly. Empty returns
            // null.
            Always.Requires<InvalidEnumArgumentException>((int) typeCode >= (int) TypeCode.Empty && (int) typeCode <= (int) TypeCode.String, nameof(typeCode));

            return ConvertTypes[(int) typeCode];
        }

        /// <summary>
        /// Gets a .NET <see cref="Type"/> from a <see cref="TypeCode"/> value but does not allow <c>null</c> in the result.
        /// </summary>
        /// <param name="typeCode">
        /// A type code.
        /// </param>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public static Type GetTypeNotNull([ValueLimits(TypeCode.Object, TypeCode.SByte)] TypeCode typeCode)
        {
            // Empty is rejected first with ArgumentOutOfRangeException, because its table slot is
            // null.
            Always.Requires<ArgumentOutOfRangeException>(typeCode != TypeCode.Empty, nameof(typeCode), "The type code must not be empty.");

            if ((int) typeCode < (int) TypeCode.Empty || (int) typeCode > (int) TypeCode.String)
            {
                var exception = new InvalidEnumArgumentException(nameof(typeCode), (int) typeCode, typeof(TypeCode));
                exception.SetErrorId("BriviNex.{3F39B673}");
                throw exception;
            }

            return ConvertTypes[(int) typeCode];
        }

        #endregion

        #region Private data

        /// <summary>
        /// The array index must equal the TypeCode value. Slot 17 is unused by TypeCode and holds
        /// object only so that String stays at 18. Reordering or removing entries breaks GetType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemCanBeNull, NotNull]
        private static readonly Type[] ConvertTypes = new Type[]
        {
            null /* TypeCode.Empty */,
            typeof(object),
            typeof(DBNull),
            typeof(bool),
            typeof(char),
            typeof(sbyte),
            typeof(byte),
            typeof(short),
            typeof(ushort),
            typeof(int),
            typeof(uint),
            typeof(long),
            typeof(ulong),
            typeof(float),
            typeof(double),
            typeof(decimal),
            typeof(DateTime),
            typeof(object) /* not TypeCode.Object */,
            typeof(string),
        };
        #endregion
    }
}
