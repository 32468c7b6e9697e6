/*
 * Declares Code Contracts for every implementation of _EasyDAClientUpdateRates. The two automatic
 * rates, for reading and for writing, are both checked with TimeoutUtilities.IsNonzeroTimeout,
 * which decides which integers are accepted. Clone must return a non-null copy.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAClientUpdateRates

 /// Contract class for the <see cref="_EasyDAClientUpdateRates"/> interface.
 [ContractClassFor(typeof(_EasyDAClientUpdateRates))]
 internal abstract class EasyDAClientUpdateRatesContract : _EasyDAClientUpdateRates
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
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public int ReadAutomatic
  {
   // A value rejected by IsNonzeroTimeout makes the rewritten setter throw
   // ArgumentOutOfRangeException. WriteAutomatic keeps the same rule.
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }


  //----------------------------------------------------------------

  public int WriteAutomatic
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }



  /// <summary>
  /// Resolves to Object.GetType, not to this member, so no recursion occurs.
  /// </summary>
  Type _EasyDAClientUpdateRates.GetType()
  {
   return GetType();
  }
 }

}
