% pairs: Key-Value pairs.

% pairs_keys_values(?Pairs, ?Keys, ?Values)
pairs_keys_values([], [], []).
pairs_keys_values([K-V|T], [K|Ks], [V|Vs]) :- pairs_keys_values(T, Ks, Vs).

% pairs_keys(?Pairs, ?Keys)
pairs_keys([], []).
pairs_keys([K-_|T], [K|Ks]) :- pairs_keys(T, Ks).

% pairs_values(?Pairs, ?Values)
pairs_values([], []).
pairs_values([_-V|T], [V|Vs]) :- pairs_values(T, Vs).

% map_list_to_pairs(:Function, +List, ?Pairs): Pairs are Key-Element, Key given by Function.
map_list_to_pairs(_, [], []).
map_list_to_pairs(F, [X|Xs], [K-X|Ps]) :- call(F, X, K), map_list_to_pairs(F, Xs, Ps).

% transpose_pairs(+Pairs, ?Transposed): Value-Key pairs, sorted by the new key.
transpose_pairs(Pairs, Transposed) :- flip_pairs_(Pairs, Flipped), sort(1, @=<, Flipped, Transposed).
flip_pairs_([], []).
flip_pairs_([K-V|T], [V-K|R]) :- flip_pairs_(T, R).
