/*
 * Declares Code Contracts for every implementation of _EasyDAClientParameters. The rewriter turns
 * each setter's Requires into a precondition that throws ArgumentOutOfRangeException. Queue sizes
 * and the browse chunk must be at least 1. Bucket densities must be finite and positive. Two
 * timeouts and the topic retrial period defer to TimeoutUtilities.IsNonzeroTimeout. The delays,
 * security flags and ExecutionContext stay abstract and unchecked.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAClientParameters

 /// Contract class for the <see cref="_EasyDAClientParameters"/> interface.
 [ContractClassFor(typeof(_EasyDAClientParameters))]
 internal abstract class EasyDAClientParametersContract : _EasyDAClientParameters
 {

  //----------------------------------------------------------------
  // Access properties

  public abstract string DisplayString { get;}
  public abstract string StandardName
  {
   get; set;
  }
  public abstract int ClientReconnectDelay { get; set;}
  public int TopicProcessingIntervalTimeout
  {
   // The accepted range comes wholly from TimeoutUtilities.IsNonzeroTimeout. This differs from
   // TopicProcessingTotalTimeout, which plainly needs value > 0.
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }
  public int TopicProcessingTotalTimeout
  {
   // With this rule, 1 passes, while 0 and any negative value throw.
   set { Contract.Requires<ArgumentOutOfRangeException>((value > 0)); }
  }
  public float PercentDeadbandBucketsPerDecade
  {
   // NaN fails value > 0.0f, and +Infinity fails the IsInfinity test. So 0.5f passes, but NaN,
   // 0.0f and +Infinity all throw.
   set { Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value > 0.0f)); }
  }
  public float UpdateRateBucketsPerDecade
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value > 0.0f)); }
  }
  public abstract int ExecutionContext { get; set;}
  public abstract int ServerFailedReconnectDelay { get; set;}
  public abstract int ServerShutdownReconnectDelay { get; set;}
  public abstract int ServerStatusCheckPeriod { get; set;}
  public abstract bool TurnOffActivationSecurity { get; set;}
  public abstract bool TurnOffCallSecurity { get; set;}
  public abstract bool UseCustomSecurity { get; set;}
  public int RequestQueueSize
  {
   // This rule and the three below it reject 0, so no queue or browse chunk can be configured with
   // zero size. A value of 1 is the smallest accepted.
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public int LinkCallbackQueueSize
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public int ResponseQueueSize
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public int BrowseNodesChunk
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 1)); }
  }
  public int TopicRetrialPeriod
  {
   // TopicRetrialPeriod uses the same nonzero-timeout helper. LinkRetrialPeriod below accepts any
   // value of zero or more.
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }
  public int LinkRetrialPeriod
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }
  public abstract bool ElementNameCaseSensitive { get; set;}


  //----------------------------------------------------------------

  public object Clone()
  {
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------


  Type _EasyDAClientParameters.GetType()
  {
   return GetType();
  }
 }

}
