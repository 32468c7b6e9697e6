/*
 * Exposes this parameter object to COM callers by explicitly implementing the interface members
 * and forwarding each one to the object's own ToString, the _Parameters view of StandardName, and
 * Object.GetType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    #region Class EasyAEClientHoldPeriods

    partial class EasyAEClientHoldPeriods: _EasyAEClientHoldPeriods
    {
        #region _EasyAEClientHoldPeriods interface implementation.

        string _EasyAEClientHoldPeriods.DisplayString
        {
            // COM clients get the same text as .NET callers.
            get { return ToString(); }
        }

        string _EasyAEClientHoldPeriods.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string _Result = default(string);
                return _Result;
            }
            // The value is routed through the _Parameters interface view of this object.
            set { ((_Parameters)this).StandardName = value; }
        }
        Type _EasyAEClientHoldPeriods.GetType()
        {
            // Returns the runtime type of this instance.
            return base.GetType();
        }

        #endregion
    }

    #endregion
}
