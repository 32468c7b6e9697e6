% System.Array: CLR arrays.

% array_length(+Array, ?Length)
array_length(Array, Length) :- clr_get(Array, 'Length', L), clr_value(L, Length).

% array_list(+Array, ?List): List holds the elements of the one-dimensional Array, as CLR objects.
array_list(Array, List) :- array_length(Array, N), array_elements_(Array, 0, N, List).
array_elements_(_, N, N, []) :- !.
array_elements_(Array, I, N, [E|Es]) :-
    clr_call(Array, 'GetValue', [I], E),
    I1 is I + 1,
    array_elements_(Array, I1, N, Es).

% array_member(?Element, +Array): Element is an element of Array.
array_member(Element, Array) :- array_list(Array, List), member(Element, List).
