create view v_modal as select 1 as x;
