/*
 * Declares the Code Contracts that apply to every implementation of _EasyDAClientMode. Only Clone
 * has a contract: it must return a non-null result. The method flags and DesiredMethod are
 * abstract, so no value of them is rejected at the contract level.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAClientMode

 /// Contract class for the <see cref="_EasyDAClientMode"/> interface.
 [ContractClassFor(typeof(_EasyDAClientMode))]
 internal abstract class EasyDAClientModeContract : _EasyDAClientMode
 {

  //----------------------------------------------------------------
  // Access properties

  public abstract string DisplayString { get;}
  public abstract string StandardName
  {
   get; set;
  }
  /// <summary>
  /// The two Allow flags and DesiredMethod are not checked against one another here. No combination
  /// of them is refused by a contract.
  /// </summary>
  public abstract bool AllowAsynchronousMethod { get; set;}
  public abstract bool AllowSynchronousMethod { get; set;}
  public abstract DAReadWriteMethod DesiredMethod { get; set;}


  //----------------------------------------------------------------

  public object Clone()
  {
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------



  Type _EasyDAClientMode.GetType()
  {
   // This binds to Object.GetType, not back to the explicit member, so it returns the runtime type
   // without recursing.
   return GetType();
  }
 }

}
