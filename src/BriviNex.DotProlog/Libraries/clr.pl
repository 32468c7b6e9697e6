% clr: working with CLR (.NET) objects, on top of the clr_* built-ins.

% clr_value(+Object, ?Term): Term is the Prolog value of a CLR primitive or string object.
clr_value(Object, Term) :- clr_convert(Term, _, Object).

% clr_true(+Object): Object is the CLR boolean true.
clr_true(Object) :- clr_convert(true, _, Object).

% clr_object_type(+Object, ?Type): Type is the run-time type of Object.
clr_object_type(Object, Type) :-
    clr_type('System.Object', ObjectType),
    clr_invoke(ObjectType, 'GetType', [public, instance, invoke_method], Object, [], Type).

% clr_new(+Type, +Arguments, ?Object): Object is a new instance of Type.
clr_new(Type, Arguments, Object) :-
    clr_invoke(Type, '', [public, instance, create_instance], null, Arguments, Object).

% clr_call(+Object, +Method, +Arguments, ?Result): calls a public instance method.
clr_call(Object, Method, Arguments, Result) :-
    clr_object_type(Object, Type),
    clr_invoke(Type, Method, [public, instance, invoke_method], Object, Arguments, Result).

% clr_call_static(+Type, +Method, +Arguments, ?Result): calls a public static method.
clr_call_static(Type, Method, Arguments, Result) :-
    clr_invoke(Type, Method, [public, static, invoke_method], null, Arguments, Result).

% clr_get(+Object, +Property, ?Value): gets a public instance property.
clr_get(Object, Property, Value) :-
    clr_object_type(Object, Type),
    clr_invoke(Type, Property, [public, instance, get_property], Object, [], Value).

% clr_set(+Object, +Property, +Value): sets a public instance property.
clr_set(Object, Property, Value) :-
    clr_object_type(Object, Type),
    clr_invoke(Type, Property, [public, instance, set_property], Object, [Value], _).

% clr_get_static(+Type, +Property, ?Value): gets a public static property.
clr_get_static(Type, Property, Value) :-
    clr_invoke(Type, Property, [public, static, get_property], null, [], Value).
