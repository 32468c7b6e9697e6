using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //############################################################################
 //# Do not change this. It has been generated from the original by a tool.
 //############################################################################
 /// This class does not contain meaningful content and is only a component of the documentation system.
 internal class NamespaceDoc
 {
 }



 //======================================================================================================================
 // _DAClientMode

 /// Contract class for the <see cref="_DAClientMode"/> interface.
 [ContractClassFor(typeof(_DAClientMode))]
 internal abstract class DAClientModeContract : _DAClientMode
 {

  //----------------------------------------------------------------
  // Access properties

  public abstract string DisplayString { get;}
  /// <summary>
  /// Abstract members carry no contract, so implementers may accept any value here.
  /// </summary>
  public abstract string StandardName
  {
   get; set;
  }


  //----------------------------------------------------------------

  public object Clone()
  {
   // Every Clone implementation must return a non-null copy; callers may use the result without a
   // null check.
   ContractUtils.EnsuresNotNullResult<object>();
   // Contract class bodies are not run as real implementations, so this return only lets the
   // method compile.
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public abstract bool AllowAsynchronousMethod { get; set;}


  //----------------------------------------------------------------

  public abstract bool AllowSynchronousMethod { get; set;}


  //----------------------------------------------------------------

  public abstract DAReadWriteMethod DesiredMethod { get; set;}



  /// <summary>
  /// The interface declares its own GetType, so this explicit implementation forwards to
  /// Object.GetType to keep both the same.
  /// </summary>
  Type _DAClientMode.GetType()
  {
   return GetType();
  }
 }

}
