create view test_view as select versid from scsiteinfo;
