% System.Reflection.MemberInfo: members of types (types included).

% member_name(+Member, ?Name): Name is the name of Member, as a string.
member_name(Member, Name) :- clr_get(Member, 'Name', N), clr_value(N, Name).

% member_declaring_type(+Member, ?Type)
member_declaring_type(Member, Type) :- clr_get(Member, 'DeclaringType', Type).

% member_is_defined(+Member, +AttributeType, +Inherit): an AttributeType attribute is applied to
% Member; Inherit is true or false.
member_is_defined(Member, AttributeType, Inherit) :-
    clr_call(Member, 'IsDefined', [AttributeType, Inherit], B), clr_true(B).

% member_custom_attribute(+Member, +Inherit, ?Attribute): Attribute is applied to Member.
member_custom_attribute(Member, Inherit, Attribute) :-
    clr_call(Member, 'GetCustomAttributes', [Inherit], Array), array_member(Attribute, Array).
