% System.Type: types.

% type_full_name(+Type, ?Name): Name is the full name of Type, as a string.
type_full_name(Type, Name) :- clr_get(Type, 'FullName', N), clr_value(N, Name).

% type_base_type(+Type, ?BaseType)
type_base_type(Type, BaseType) :- clr_get(Type, 'BaseType', BaseType).

% type_is_abstract(+Type), type_is_interface(+Type), type_is_public(+Type), type_is_generic_type(+Type)
type_is_abstract(Type) :- clr_get(Type, 'IsAbstract', B), clr_true(B).
type_is_interface(Type) :- clr_get(Type, 'IsInterface', B), clr_true(B).
type_is_public(Type) :- clr_get(Type, 'IsPublic', B), clr_true(B).
type_is_generic_type(Type) :- clr_get(Type, 'IsGenericType', B), clr_true(B).

% type_is_assignable_from(+Type, +OtherType): a value of OtherType can be assigned to Type.
type_is_assignable_from(Type, OtherType) :- clr_call(Type, 'IsAssignableFrom', [OtherType], B), clr_true(B).

% type_is_subclass_of(+Type, +BaseType): Type derives from BaseType.
type_is_subclass_of(Type, BaseType) :- clr_call(Type, 'IsSubclassOf', [BaseType], B), clr_true(B).

% type_interface(+Type, ?Interface): Type implements Interface.
type_interface(Type, Interface) :- clr_call(Type, 'GetInterfaces', [], Array), array_member(Interface, Array).

% type_generic_argument(+Type, ?Argument): Argument is a generic type argument of Type.
type_generic_argument(Type, Argument) :- clr_call(Type, 'GetGenericArguments', [], Array), array_member(Argument, Array).

% type_generic_type_definition(+Type, ?Definition)
type_generic_type_definition(Type, Definition) :- clr_call(Type, 'GetGenericTypeDefinition', [], Definition).

% type_assembly(+Type, ?Assembly)
type_assembly(Type, Assembly) :- clr_get(Type, 'Assembly', Assembly).
