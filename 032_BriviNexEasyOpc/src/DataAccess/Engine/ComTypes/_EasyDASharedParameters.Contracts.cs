/*
 * Declares Code Contracts for every implementation of _EasyDASharedParameters. It groups four
 * nested parameter objects: client, engine, machine and topic parameters. Each must be non-null
 * when read or assigned. EasyMachineParameters comes from the BriviNex.EasyOpc.Engine namespace,
 * which is why that using is present.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDASharedParameters

 /// Contract class for the <see cref="_EasyDASharedParameters"/> interface.
 [ContractClassFor(typeof(_EasyDASharedParameters))]
 internal abstract class EasyDASharedParametersContract : _EasyDASharedParameters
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
   // Clone must return a non-null object. This postcondition has to precede the ordinary return.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public EasyDAClientParameters ClientParameters
  {
   get
   {
    // A non-null postcondition on the getter. Together with the setter's precondition, it keeps
    // ClientParameters from ever being observed as null.
    ContractUtils.EnsuresNotNullResult<EasyDAClientParameters>();
    EasyDAClientParameters result = default(EasyDAClientParameters);
    return result;
   }

   // Rejects null so that the getter postcondition can hold. EngineParameters, MachineParameters
   // and TopicParameters follow the same pattern.
   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyDAEngineParameters EngineParameters
  {
   get
   {
    ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();
    EasyDAEngineParameters result = default(EasyDAEngineParameters);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyMachineParameters MachineParameters
  {
   get
   {
    // The machine-level parameters are typed from the shared Engine namespace, not the DataAccess
    // one. They still get the same non-null rules.
    ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
    EasyMachineParameters result = default(EasyMachineParameters);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  public EasyDATopicParameters TopicParameters
  {
   get
   {
    ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
    EasyDATopicParameters result = default(EasyDATopicParameters);
    return result;
   }

   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------


  Type _EasyDASharedParameters.GetType()
  {
   // Binds to Object.GetType, so the runtime type is returned and no recursion occurs.
   return GetType();
  }
 }

}
