create view v_nonmodal as select 1 as x;
