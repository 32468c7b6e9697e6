/*
 * Declares Code Contracts for every implementation of _EasyDAClientTimeouts. Seven integer
 * timeouts cover browsing access paths, nodes, properties and servers, getting a property, and
 * reading and writing an item. All seven share one setter precondition: the value must not be
 * negative. Clone must return a non-null copy. No getter carries a contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{

 //======================================================================================================================
 // _EasyDAClientTimeouts

 /// Contract class for the <see cref="_EasyDAClientTimeouts"/> interface.
 [ContractClassFor(typeof(_EasyDAClientTimeouts))]
 internal abstract class EasyDAClientTimeoutsContract : _EasyDAClientTimeouts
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
   // This postcondition must precede every ordinary statement. The returned default only lets the
   // method compile.
   ContractUtils.EnsuresNotNullResult<object>();
   object result = default(object);
   return result;
  }


  //----------------------------------------------------------------

  public int BrowseAccessPaths
  {
   // For this timeout and each one below it, 0 and 30000 pass, while -1 throws
   // ArgumentOutOfRangeException once an implementing setter is rewritten.
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int BrowseNodes
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int BrowseProperties
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int BrowseServers
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int GetProperty
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int ReadItem
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }


  //----------------------------------------------------------------

  public int WriteItem
  {
   set { Contract.Requires<ArgumentOutOfRangeException>((value >= 0)); }
  }



  /// <summary>
  /// The unqualified call resolves to Object.GetType, so this explicit implementation returns the
  /// runtime type without recursing.
  /// </summary>
  Type _EasyDAClientTimeouts.GetType()
  {
   return GetType();
  }
 }

}
