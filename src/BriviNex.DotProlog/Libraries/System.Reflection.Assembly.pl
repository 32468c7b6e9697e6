% System.Reflection.Assembly: assemblies.

% assembly_full_name(+Assembly, ?Name): Name is the full name of Assembly, as a string.
assembly_full_name(Assembly, Name) :- clr_get(Assembly, 'FullName', N), clr_value(N, Name).

% assembly_type(+Assembly, ?Type): Type is defined in Assembly.
assembly_type(Assembly, Type) :- clr_call(Assembly, 'GetTypes', [], Array), array_member(Type, Array).

% assembly_exported_type(+Assembly, ?Type): Type is a public type of Assembly.
assembly_exported_type(Assembly, Type) :- clr_call(Assembly, 'GetExportedTypes', [], Array), array_member(Type, Array).
