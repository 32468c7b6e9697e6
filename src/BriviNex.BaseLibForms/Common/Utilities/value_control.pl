% value_control: the value controls of a type, found from the ValueControl attributes (BriviNex.BaseLib.Annotations)
% that the type carries. ValueControlUtilities consults this file and asks satisfying_ground_value_control/7 for the
% representation of a control (see clr_represent/3); it makes the control from it and checks the control's traits.

% satisfying_ground_value_control(+EditType, +PageId, +Nullable, +Polymorphic, +ReadWrite, +ExportedOnly,
%   -Representation)
% A negative PageId (ControlPageIds.Multi) asks for an ObjectEditorControl that holds the controls of all pages of the
% type as its inner controls (added to the collection, which a list within the initializer's list stands for); another
% PageId asks for the control of that page.
satisfying_ground_value_control(EditType, PageId, _, _, _, ExportedOnly,
        object(EditorType, [], ['InnerControls' = [Controls]])) :-
    PageId < 0,
    !,
    findall(Control, (value_control(EditType, ExportedOnly, ControlPageId, Control), \+ ControlPageId < 0), Controls),
    Controls \= [],
    clr_type('BriviNex.BaseLib.Forms.Common.ObjectEditorControl, BriviNex.BaseLibForms', EditorType).
satisfying_ground_value_control(EditType, PageId, _, _, _, ExportedOnly, Control) :-
    value_control(EditType, ExportedOnly, PageId, Control).

% value_control(+EditType, +ExportedOnly, ?PageId, -Representation): a ValueControl attribute of EditType (or of a base
% type) names a control for page PageId, and is exported when ExportedOnly is true.
value_control(EditType, ExportedOnly, PageId, Representation) :-
    clr_type('BriviNex.BaseLib.Annotations.ValueControlAttribute, BriviNex.BaseLib', AttributeType),
    clr_call(EditType, 'GetCustomAttributes', [AttributeType, true], Attributes),
    array_member(Attribute, Attributes),
    clr_get(Attribute, 'PageId', P), clr_value(P, PageId),
    ( ExportedOnly == true -> clr_get(Attribute, 'Export', E), clr_true(E) ; true ),
    clr_get(Attribute, 'ControlTypeName', N), clr_value(N, Name),
    clr_get(Attribute, 'ElementPath', Path),
    value_control_representation(Name, Path, PageId, Representation).

% value_control_representation(+ControlTypeName, +ElementPath, +PageId, -Representation): a control of the named type;
% with an element path, an ElementValueControl that presents that element of the value through it.
value_control_representation(Name, Path, _, object(ControlType, [], [])) :-
    clr_value(Path, null),
    !,
    clr_type(Name, ControlType).
value_control_representation(Name, Path, PageId,
        object(ElementControlType, [], ['RequestedPageId' = int32(PageId), 'ValueControlTypeName' = string(Name),
            'ElementPath' = string(ElementPath)])) :-
    clr_value(Path, ElementPath),
    clr_type('BriviNex.BaseLib.Forms.Common.ElementValueControl, BriviNex.BaseLibForms', ElementControlType).
