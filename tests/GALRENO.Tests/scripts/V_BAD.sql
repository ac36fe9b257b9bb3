create view v_bad as selekt 1;
