using System;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ClrInterop
{
    // clr_type(Name, Type): Type is the CLR type (a CLR object) of the given full name, which is an
    // atom or a string. With Type bound, Name unifies with the atom of its full name.
    internal class ClrType_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term nameTerm, Term typeTerm, IExecutionContext executionContext)
        {
            if (!typeTerm.IsVariable)
            {
                if (!executionContext.GetClrObjectValue(typeTerm, out object value))
                    return null;
                if (!(value is Type type))
                    return executionContext.DomainError(Atom.Add("clr_type"), typeTerm);
                return executionContext.Unify(nameTerm, Atom.Add(type.FullName ?? type.Name));
            }

            string name;
            if (nameTerm.IsString)
            {
                if (!executionContext.GetStringValue(nameTerm, out name))
                    return null;
            }
            else if (!executionContext.GetAtomName(nameTerm, out name))
                return null;

            // Types are looked up through the service the caller provides, so that the host decides
            // which assemblies are searched.
            var getTypeService = executionContext.ServiceProvider.GetService(typeof(IGetTypeService)) as IGetTypeService
                ?? SystemGetTypeService.Instance;
            ValueResult<Type> typeResult = getTypeService.GetType(name, false, false, false);
            // No result means the type was not found, and the predicate fails.
            if (typeResult == null)
                return null;
            if (!typeResult.Succeeded)
                return executionContext.ClrError(typeResult.Exception);

            return executionContext.Unify(typeTerm, new ClrObject(typeResult.Value));
        }
    }
}
