/*
 * Holds two process-wide parameter sets, adaptable and shared, with Code Contracts guarding them.
 * Both properties promise a non-null value on read and reject null on write. The backing fields
 * start from each type's Default instance, so the object invariant already holds after the default
 * constructor runs. The rewriter checks ObjectInvariant after public members run, so a null field
 * would surface there. The attributes feed the test tooling with valid and invalid values, pairing
 * null with ArgumentNullException.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

 //======================================================================================================================
 // EasyDAClientStaticDataBase

 /// This type is for internal use only. It may be changed or removed without notice.
 /// Contract class for the <see cref="EasyDAClientStaticDataBase"/> type.
 [ComVisible(false)]
 [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase")]
 [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
 public class EasyDAClientStaticDataBase
 {

  //----------------------------------------------------------------

  [InvalidValue((string)null, typeof(ArgumentNullException))]
  [NotNull]
  [PropertyBehavior(true)]
  [ValidValues(typeof(EasyDAAdaptableParameters))]
  [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
  public EasyDAAdaptableParameters AdaptableParameters
  {
   get
   {
    // Promises callers a non-null AdaptableParameters. This matches the NotNull annotation and the
    // null entry declared as invalid.
    ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
    EasyDAAdaptableParameters result = default(EasyDAAdaptableParameters);
    return result;
   }

   // Assigning null fails this precondition. That agrees with the InvalidValue attribute, which
   // lists null with ArgumentNullException.
   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  [InvalidValue((string)null, typeof(ArgumentNullException))]
  [NotNull]
  [PropertyBehavior(true)]
  [ValidValues(typeof(EasyDASharedParameters))]
  [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
  public EasyDASharedParameters SharedParameters
  {
   get
   {
    // The non-null postcondition for SharedParameters mirrors the one on AdaptableParameters.
    ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
    EasyDASharedParameters result = default(EasyDASharedParameters);
    return result;
   }

   // Rejects null, so the invariant on the shared-parameters field cannot be broken by assignment.
   set { ContractUtils.RequiresNotNull(value, "value"); }
  }


  //----------------------------------------------------------------

  /// Object invariant method for the class.
  /// Contains object invariant expressions.
  [ContractInvariantMethod]
  [UsedImplicitly]
  private void ObjectInvariant()
  {
                                            // Both fields must stay non-null. Their initializers
                                            // set them from Default, which is the value the
                                            // invariant depends on at construction.
                                            Contract.Invariant(_adaptableParameters != null);
                                                Contract.Invariant(_sharedParameters != null);
  }


  //----------------------------------------------------------------

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [NotNull]
  private EasyDAAdaptableParameters _adaptableParameters = EasyDAAdaptableParameters.Default;

  //----------------------------------------------------------------

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [NotNull]
  private EasyDASharedParameters _sharedParameters = EasyDASharedParameters.Default;

 }

 /// This class does not contain meaningful content and is only a component of the documentation system.
 internal class NamespaceDoc
 {
 }
}
