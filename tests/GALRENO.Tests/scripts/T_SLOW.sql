create table t_slow as with recursive c(x) as (select 1 union all select x + 1 from c where x < 1000000) select count(*) as n from c;
