/*
 * Declares Code Contracts for every implementation of _EasyDATopicParameters. The setters cover
 * several value ranges: percentages limited to 0 through 100, finite weights and multipliers with
 * lower bounds, update-rate limits checked by TimeoutUtilities.IsNonzeroTimeout, and a
 * non-negative retrial delay. ExactManualGroupMatch stays abstract and unchecked. Nothing here
 * ties a fastest rate to its slowest counterpart. The same is true of the lowest and highest
 * deadband.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDATopicParameters

 /// Contract class for the <see cref="_EasyDATopicParameters"/> interface.
 [ContractClassFor(typeof(_EasyDATopicParameters))]
 internal abstract class EasyDATopicParametersContract : _EasyDATopicParameters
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
   // This postcondition must come before any ordinary statement. The default return only lets the
   // method compile.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public int TopicRetrialDelay
  {
   // 0 is accepted and -1 throws ArgumentOutOfRangeException.
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public float UpdateRateNegativeHysteresis
  {
   // Both ends are inclusive, so 0.0f and 100.0f pass while 100.5f throws. NaN fails both
   // comparisons and is also rejected. The positive hysteresis uses the same range.
   set { Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f)); }
  }


  //----------------------------------------------------------------

  public float UpdateRatePositiveHysteresis
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f)); }
  }


  //----------------------------------------------------------------

  public int AbandonIntervalMinimum
  {
   // This is the only topic parameter that throws ArgumentException rather than
   // ArgumentOutOfRangeException. Its accepted range comes from TimeoutUtilities.IsValidTimeout.
   set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); }
  }


  //----------------------------------------------------------------

  public float AbandonRateMultiplier
  {
   // 1.0f passes, while 0.99f, NaN and +Infinity throw. The multiplier therefore never shrinks the
   // value it scales.
   set { Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 1.0f)); }
  }


  //----------------------------------------------------------------

  public float SpeedupWeight
  {
   // 0.0f is accepted, so a weight can be switched off. Negative values, NaN and +Infinity throw.
   // SlowdownWeight uses the same rule.
   set { Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 0.0f)); }
  }


  //----------------------------------------------------------------

  public float SlowdownWeight
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 0.0f)); }
  }


  //----------------------------------------------------------------

  public int FastestAutomaticUpdateRate
  {
   // All four update-rate limits use IsNonzeroTimeout. A fastest value larger than the matching
   // slowest one is not refused by any contract here.
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }


  //----------------------------------------------------------------

  public int SlowestAutomaticUpdateRate
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }


  //----------------------------------------------------------------

  public int FastestManualUpdateRate
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }


  //----------------------------------------------------------------

  public int SlowestManualUpdateRate
  {
   set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
  }


  //----------------------------------------------------------------

  public float LowestManualPercentDeadband
  {
   // The lowest and highest manual deadbands are each limited to 0 through 100 inclusive. They are
   // not compared with each other.
   set { Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f)); }
  }


  //----------------------------------------------------------------

  public float HighestManualPercentDeadband
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f)); }
  }


  //----------------------------------------------------------------

  public abstract bool ExactManualGroupMatch { get; set;}



  /// <summary>
  /// The unqualified call resolves to Object.GetType, giving the runtime type without recursion.
  /// </summary>
  Type _EasyDATopicParameters.GetType()
  {
   return GetType();
  }
 }

}
