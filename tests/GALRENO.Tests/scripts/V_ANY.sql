rem a view for any module mode;
create view v_any as
select 8/2 as x, 'a;b' as premises;
