/*
 * Declares Code Contracts for every implementation of _EasyDAEngineParameters. The two maximum
 * ages are checked with TimeoutUtilities.IsValidTimeout and fail with ArgumentException. The two
 * LRU sizes must be at least 1 and fail with ArgumentOutOfRangeException. The remaining periods,
 * delays and the event queue size stay abstract and carry no precondition.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAEngineParameters

 /// Contract class for the <see cref="_EasyDAEngineParameters"/> interface.
 [ContractClassFor(typeof(_EasyDAEngineParameters))]
 internal abstract class EasyDAEngineParametersContract : _EasyDAEngineParameters
 {

  //----------------------------------------------------------------
  // Access properties

  public abstract string DisplayString { get;}
  public abstract string StandardName
  {
   get; set;
  }
  public abstract int AutoAdjustmentPeriod { get; set;}
  public int MaxClientAge
  {
   // MaxClientAge and MaxTopicAge throw plain ArgumentException, not ArgumentOutOfRangeException.
   // A caller catching only the latter will not catch a failure here.
   set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); }
  }
  public int MaxTopicAge
  {
   set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); }
  }
  public int TopicLruSize
  {
   // A size of 0 is rejected, so each LRU cache keeps room for at least one entry. The same holds
   // for ClientLruSize.
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public int ClientLruSize
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public abstract int GarbageCollectionPeriod { get; set;}
  public abstract int WorkerSleepDelay { get; set;}
  public abstract int DefaultEventQueueSize { get; set;}


  //----------------------------------------------------------------

  public object Clone()
  {
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------


  Type _EasyDAEngineParameters.GetType()
  {
   return GetType();
  }
 }

}
