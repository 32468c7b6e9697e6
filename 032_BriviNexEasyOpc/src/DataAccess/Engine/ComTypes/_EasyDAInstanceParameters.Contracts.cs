/*
 * Declares Code Contracts for every implementation of _EasyDAInstanceParameters. It groups four
 * nested parameter objects: hold periods, client mode, timeouts and update rates. Each of them
 * must be non-null both when read and when assigned. Callers may therefore chain into, for
 * example, Timeouts.ReadItem without a null check.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAInstanceParameters

 /// Contract class for the <see cref="_EasyDAInstanceParameters"/> interface.
 [ContractClassFor(typeof(_EasyDAInstanceParameters))]
 internal abstract class EasyDAInstanceParametersContract : _EasyDAInstanceParameters
 {

  //----------------------------------------------------------------
  // Access properties

  public abstract string DisplayString { get;}
  public abstract string StandardName
  {
   get; set;
  }


  //----------------------------------------------------------------

  public object Clone()
  {
   // Postcondition for Clone. Like the other contracts here, it must come before any ordinary
   // statement.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public EasyDAClientHoldPeriods HoldPeriods
  {
   get
   {
    // A getter postcondition guarantees a non-null HoldPeriods to every caller. The returned
    // default only satisfies the compiler.
    ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();
    EasyDAClientHoldPeriods result = default(EasyDAClientHoldPeriods);
    return result;
   }

   // A null assignment fails this precondition. That is what lets the getter promise a non-null
   // result. Mode, Timeouts and UpdateRates repeat the same pair of rules.
   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyDAClientMode Mode
  {
   get
   {
    ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();
    EasyDAClientMode result = default(EasyDAClientMode);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyDAClientTimeouts Timeouts
  {
   get
   {
    ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();
    EasyDAClientTimeouts result = default(EasyDAClientTimeouts);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyDAClientUpdateRates UpdateRates
  {
   get
   {
    ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();
    EasyDAClientUpdateRates result = default(EasyDAClientUpdateRates);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------


  Type _EasyDAInstanceParameters.GetType()
  {
   // The unqualified call binds to Object.GetType, so this explicit member returns the runtime
   // type without recursing.
   return GetType();
  }
 }

}
