/*
 * Declares Code Contracts for every implementation of the _EasyDAClientHoldPeriods interface.
 * ContractClassFor binds this abstract class to the interface, and the contract rewriter copies
 * the Requires and Ensures calls found here into each implementing class. The four integer hold
 * periods share one rule: any value set must be zero or greater. Clone promises a non-null copy.
 * DisplayString and StandardName are left abstract, so they carry no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAClientHoldPeriods

 /// Contract class for the <see cref="_EasyDAClientHoldPeriods"/> interface.
 [ContractClassFor(typeof(_EasyDAClientHoldPeriods))]
 internal abstract class EasyDAClientHoldPeriodsContract : _EasyDAClientHoldPeriods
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
   // Code Contracts require this postcondition to come before any ordinary statement in the
   // method. The default value returned after it exists only so the method compiles.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public int ItemDetach
  {
   get { return default(int); }
   // Once an implementing setter is rewritten, 0 passes and -1 throws ArgumentOutOfRangeException.
   // The same rule is repeated for ServerDetach, TopicRead and TopicWrite.
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int ServerDetach
  {
   get { return default(int); }
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int TopicRead
  {
   get { return default(int); }
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int TopicWrite
  {
   get { return default(int); }
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }



  /// <summary>
  /// Inside the class, an unqualified GetType() binds to Object.GetType rather than to this
  /// explicit interface member. There is no recursion, and the interface call yields the runtime
  /// type.
  /// </summary>
  Type _EasyDAClientHoldPeriods.GetType()
  {
   return GetType();
  }
 }

}
