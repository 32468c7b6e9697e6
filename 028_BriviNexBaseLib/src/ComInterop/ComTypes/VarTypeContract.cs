/*
 * Declares, through Code Contracts, the conditions that implementations of _VarType must meet.
 * Clone, StandardName and MakeArrayType must return non-null, both value setters accept only type
 * values from 0 to 0xFFFF, and MakeArrayType needs a receiver that is not an array. Abstract
 * members such as IsArray and GetElementType carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComInterop.ComTypes
{
    [ContractClassFor(typeof(_VarType))]
    internal abstract class VarTypeContract : _VarType
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return null;
        }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set { }
        }

        /// <summary>
        /// VarType.IsValidTypeValue accepts 0 through 0xFFFF, so setting -1 or 0x10000 breaks this
        /// precondition with ArgumentOutOfRangeException.
        /// </summary>
        public VarTypes InternalValue { get { return default(VarTypes); } set { Contract.Requires<ArgumentOutOfRangeException>(VarType.IsValidTypeValue((int) value)); } }

        public abstract bool IsArray { get; }

        public abstract bool IsElementType { get; }

        public int NumericalValue { get { return 0; } set { Contract.Requires<ArgumentOutOfRangeException>(VarType.IsValidTypeValue(value)); } }

        public abstract VarType GetElementType();

        public VarType MakeArrayType()
        {
            // The contract allows MakeArrayType only on a VarType whose Array flag is clear, and
            // it requires a non-null result.
            Contract.Requires<ArgumentException>(!IsArray);
            ContractUtils.EnsuresNotNullResult<VarType>();

            return null;
        }

        Type _VarType.GetType()
        {
            return GetType();
        }
    }
}
