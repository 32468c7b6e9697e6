/*
 * Declares Code Contracts for every implementation of _EasyDAAdaptableParameters. The only checked
 * rule is that Clone returns a non-null object. DisplayString and StandardName are abstract, so
 * they carry no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAAdaptableParameters

 /// Contract class for the <see cref="_EasyDAAdaptableParameters"/> interface.
 [ContractClassFor(typeof(_EasyDAAdaptableParameters))]
 internal abstract class EasyDAAdaptableParametersContract : _EasyDAAdaptableParameters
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
   // Code Contracts require this postcondition before any ordinary statement. The default return
   // after it only lets the method compile.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------



  Type _EasyDAAdaptableParameters.GetType()
  {
   // The unqualified call binds to Object.GetType rather than to this explicit member, so it
   // returns the runtime type without recursing.
   return GetType();
  }
 }

}
