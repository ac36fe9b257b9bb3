rem keeps its inner semicolons, drops the lone slash
create trigger t_log after insert on scofficer
begin
  insert into scmodflag values ('XX', new.officercode, 'Y');
  insert into scmodflag values ('XX', 'DIV', 8/2);
end;
/
