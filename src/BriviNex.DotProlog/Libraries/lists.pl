% lists: list processing.

% append(?List1, ?List2, ?List12): List12 is List1 followed by List2.
append([], L, L).
append([H|T], L, [H|R]) :- append(T, L, R).

% member(?Element, ?List): Element is an element of List.
member(X, [X|_]).
member(X, [_|T]) :- member(X, T).

% memberchk(?Element, +List): as member/2, but at most once.
memberchk(X, L) :- member(X, L), !.

% reverse(+List, ?Reversed)
reverse(L, R) :- reverse_(L, [], R).
reverse_([], R, R).
reverse_([H|T], A, R) :- reverse_(T, [H|A], R).

% last(?List, ?Last)
last([X], X) :- !.
last([_|T], X) :- last(T, X).

% select(?Element, ?List, ?Rest): Rest is List without one occurrence of Element.
select(X, [X|T], T).
select(X, [H|T], [H|R]) :- select(X, T, R).

% nth0(?Index, ?List, ?Element) and nth1(?Index, ?List, ?Element): Element is at the zero- or
% one-based Index in List.
nth0(I, L, E) :- nth_(L, 0, I, E).
nth1(I, L, E) :- nth_(L, 1, I, E).
nth_([H|_], B, B, H).
nth_([_|T], B, I, E) :- B1 is B + 1, nth_(T, B1, I, E).

% sum_list(+List, ?Sum): Sum is the sum of the integers in List.
sum_list(L, S) :- sum_list_(L, 0, S).
sum_list_([], S, S).
sum_list_([H|T], A, S) :- A1 is A + H, sum_list_(T, A1, S).

% msort(+List, ?Sorted): List sorted in the standard order, duplicates kept.
msort(L, S) :- sort(0, @=<, L, S).

% sort(+List, ?Sorted): List sorted in the standard order, duplicates removed.
sort(L, S) :- sort(0, @<, L, S).

% keysort(+Pairs, ?Sorted): Key-Value pairs sorted by key, stably.
keysort(L, S) :- sort(1, @=<, L, S).
