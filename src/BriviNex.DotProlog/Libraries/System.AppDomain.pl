% System.AppDomain: the application domain.

% app_domain_current(?Domain): Domain is the current application domain.
app_domain_current(Domain) :- clr_type('System.AppDomain', Type), clr_get_static(Type, 'CurrentDomain', Domain).

% app_domain_assembly(+Domain, ?Assembly): Assembly is loaded in Domain.
app_domain_assembly(Domain, Assembly) :- clr_call(Domain, 'GetAssemblies', [], Array), array_member(Assembly, Array).
