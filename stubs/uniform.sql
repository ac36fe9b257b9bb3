-- Stand-in for the site's Uni-form database (the tables that this program reads, with a few
-- sample rows), for SQLite:  sqlite3 uniform.db < stubs/uniform.sql
create table scsiteinfo (versid varchar(20));
insert into scsiteinfo values ('7.2.0.0');

create table scmlicence (subsys varchar(2) primary key, mlevel varchar(1));
insert into scmlicence values ('DC', '1');
insert into scmlicence values ('PR', '0');
insert into scmlicence values ('CN', '1');

-- Users, their login records and per-module flags (central services)
create table scuser (userid varchar(30) primary key, password varchar(30));
insert into scuser values ('PLANNER', 'secret');
insert into scuser values ('CLERK', 'letmein');
create table scuserlogin (userid varchar(30) primary key, loginid varchar(40), logindate datetime);
create table scmodflag (subsys varchar(2), flagname varchar(20), flagvalue varchar(1));
insert into scmodflag values ('DC', 'PRLINK', 'Y');

-- Lookup code lists
create table cncodelist (listname varchar(20) primary key, listtext varchar(60));
create table cncode (listname varchar(20), codevalue varchar(20), codetext varchar(60), extratext varchar(60));
insert into cncodelist values ('DCAPPTYP', 'DC application types');
insert into cncode values ('DCAPPTYP', 'OUT', 'Outline', null);
insert into cncode values ('DCAPPTYP', 'FUL', 'Full', 'Full planning permission');
insert into cncode values ('DCAPPTYP', 'HOU', 'Householder', null);
insert into cncodelist values ('DCSTAT', 'DC application status');
insert into cncode values ('DCSTAT', 'PCO', 'Pending consideration', null);
insert into cncode values ('DCSTAT', 'APP', 'Approved', null);
insert into cncodelist values ('PARISH', 'Parishes');
insert into cncode values ('PARISH', 'NTH', 'Northfield', null);
insert into cncodelist values ('WARD', 'Wards');
insert into cncode values ('WARD', 'W01', 'Castle Ward', null);

-- Property database (the columns that the property module's SQL names)
create table pr_lpi (keyval, pkeyval, address, official_addr, logical_status);
create table pr_blpu (keyval, uprn, mapeast, mapnorth);
create table pr_add_blpu_info (pkeyval, u_version, propstatus, propstatus_text, proptype, proptype_text, sitearea, datecreated, dateupdated, parish, parish_name, ward, ward_name);
create table prconstrnt (keyval, refval, constype, name, description, u_version, status, effectivedate, ceaseddate, buffer);
create table prcnlink (prcnkeyval, prprkeyval);
create table substreet (substreetid, cleansingzoneid, startdesc, stopdesc, description, parent_st_keyval, parent_stdesc_keyval, start_st_keyval, start_stdesc_keyval, stop_st_keyval, stop_stdesc_keyval, u_version);
create table substreet_blpu (blpu_keyval, lpi_keyval, substid, u_version, verified);
create table pr_street (keyval, u_version, usrn, versionno, currencyflag, streettype, authoritycode, startdate, closuredate, startx, starty, endx, endy, tolerance, streetsubtype, streetuse, nsgrelease, nlpgrelease, exclusionreason, createddate, updateddate);
create table pr_st_desc (keyval, st_keyval, u_version, streetname, locality, town, county, streetnameuse, depstreet, tradingestate, district, posttown, postcounty, createddate, updateddate, streetname_excl, locality_excl, town_excl, county_excl, depstreet_excl, tradingestate_excl, district_excl);
create table pr_esu_street (keyval, st_keyval, esu_keyval, u_version, currencyflag, startdate, enddate, nsgrelease, nlpgrelease, createddate, updateddate);

insert into pr_blpu values ('B1', '100012345678', '512345', '312345');
insert into pr_blpu values ('B2', '100099999999', '500000', '300000');
insert into pr_lpi values ('L1', 'B1', '1 HIGH STREET NORTHFIELD', 'N', 1);
insert into pr_lpi values ('L2', 'B1', '1 HIGH STREET NORTHFIELD TOWN', 'Y', 1);
insert into pr_lpi values ('L3', 'B1', 'FLAT A 1 HIGH STREET', 'Y', 8);
insert into pr_add_blpu_info values ('B1', '1', 'OCC', 'Occupied', 'RES', 'Residential', 120.5, '2020-01-02 00:00:00', null, 'NTH', 'Northfield', 'W01', 'Castle Ward');
insert into prconstrnt values ('C1', 'CA/1', 'CONS', 'Conservation area', 'High Street conservation area', '1', 'A', '2001-05-01 00:00:00', null, 10);
insert into prconstrnt values ('C2', 'TPO/7', 'TPO', 'Tree preservation order', 'Oak', '1', 'A', null, null, null);
insert into prcnlink values ('C1', 'B1');
insert into prcnlink values ('C1', 'B1');
insert into prcnlink values ('C2', 'B1');
insert into pr_street values ('S1', '1', 7100001, 1, 0, '1', '1234', '1990-01-01 00:00:00', null, '512000', '312000', '513000', '313000', 10, null, null, 3, 4, null, null, null);
insert into pr_st_desc values ('SD1', 'S1', '1', 'HIGH STREET', null, 'NORTHFIELD', 'MIDSHIRE', '1', null, null, null, 'NORTHFIELD', 'MIDSHIRE', null, null, 'N', 'N', 'N', 'N', 'N', 'N', 'N');
insert into pr_esu_street values ('E1', 'S1', 'ESU1', '1', 0, '1990-01-01 00:00:00', null, 3, 4, null, null);
insert into pr_esu_street values ('E2', 'S1', 'ESU2', '1', 0, '1990-01-01 00:00:00', null, 3, 4, null, null);
insert into substreet values (11, 2, 'NORTH END', 'SOUTH END', 'HIGH STREET (PART)', 'S1', 'SD1', null, null, null, null, '1');
insert into substreet_blpu values ('B1', 'L2', 11, '1', 'Y');
insert into substreet_blpu values ('B1', 'L2', 11, '1', 'Y');

-- DC applications (the view DCAPPL_VIEW over them is installed by the deployment tool), officers, key numbers, payments
create table dcappl (
  actualdecision varchar(200),
  additionalclassifiedroadnumber varchar(200),
  address varchar(200),
  agentaddress varchar(200),
  agentname varchar(200),
  agentphonenumber varchar(200),
  altref varchar(200),
  applicantaddress varchar(200),
  applicantname varchar(200),
  applicantoragentreference varchar(200),
  applicantphonenumber varchar(200),
  caseno varchar(200) primary key,
  applicationstatus varchar(200),
  applicationtype varchar(200),
  areaofmainlanduse number,
  areaofproperty number,
  cassys varchar(200),
  caseofficer varchar(200),
  classifiedroadnumber varchar(200),
  conditionalconsentgiven varchar(1),
  dateapplicationacknowledged date,
  dateapplicationreceived date,
  dateapplicationreturned date,
  dateapplicationvalidated date,
  dateclockstarted date,
  dateclockstopped date,
  datedecisionissued date,
  datedraftdecisionissued date,
  datenotifiedinvalid date,
  dateofmostrecentamendment date,
  dcareateam varchar(200),
  decisiondate date,
  decisiontype varchar(200),
  developmenttypecode varchar(200),
  developmenttypecodenumber varchar(200),
  districtoffice varchar(200),
  eightweekdate date,
  existingcarparkingspaces number,
  existinghgvparkingspaces number,
  existingmainlanduse varchar(200),
  expecteddecisionlevel varchar(200),
  feeamount number,
  housingdensity number,
  invaliditylettercode varchar(200),
  iscommitteelevelrequested varchar(1),
  isdecisiontobeissued varchar(1),
  isdraftdecision varchar(1),
  isonclassifiedroad varchar(1),
  listedbuildinggrade varchar(200),
  listedbuildingreference varchar(200),
  locallibrary varchar(200),
  mapbasereference varchar(200),
  mapeastings varchar(200),
  mapnorthings varchar(200),
  netgainfloorspace number,
  nethousinggain number,
  newfloorspace number,
  numberofhabitablerooms number,
  numberofhousesdemolished number,
  numberofnewbungalows number,
  numberofnewflats number,
  numberofnewhouses number,
  numberofnewjobs number,
  numberofnewsheltered number,
  officeragreeingrecommendation varchar(200),
  parish varchar(200),
  paymentreference varchar(200),
  propertykeyval varchar(200),
  propertystatus varchar(200),
  propertytype varchar(200),
  proposal varchar(2000),
  proposedcarparkingspaces number,
  proposedhgvparkingspaces number,
  proposedmainlanduse varchar(200),
  reasonclockstopped varchar(200),
  reasondelayed varchar(200),
  reasonnotissued varchar(200),
  receivingofficer varchar(200),
  recommendationacceptanceflag varchar(200),
  recommendationdate date,
  recommendeddecision varchar(200),
  recommendingofficer varchar(200),
  refval varchar(200),
  revisedapplicationtype varchar(200),
  siteareametressquared number,
  targetreportdate date,
  totalnumbernewresidentialunits number,
  totalnumberofjobs number,
  uprn varchar(200),
  u_version varchar(200),
  unitsofaffordablehousing number,
  ward varchar(200)
);
create table scofficer (officercode varchar(10) primary key, name varchar(60));
insert into scofficer values ('JBLOGGS', 'Joe Bloggs');
insert into scofficer values ('ASMITH', 'Anne Smith');
create table sckeygen (keyname varchar(20) primary key, nextval number);
insert into sckeygen values ('DCAPPL', 2);
create table xpamtrec (subsys varchar(2), caseno varchar(20), datereceived date, amountreceived number, paymentmethod varchar(20), payername varchar(100), payeraddress varchar(200), nameoncheque varchar(100));
insert into dcappl (caseno, refval, altref, applicationtype, applicationstatus, proposal, address, uprn, caseofficer, dateapplicationreceived, feeamount, isonclassifiedroad, numberofnewhouses)
  values ('DCAPP0000001', '26/00001/FUL', 'PP-0001', 'FUL', 'PCO', 'Two storey rear extension', '1 HIGH STREET NORTHFIELD TOWN', '100012345678', 'JBLOGGS', '2026-11-02 00:00:00', 206, 'N', 1);
insert into dcappl (caseno, refval, altref, applicationtype, applicationstatus, proposal, address, caseofficer, dateapplicationreceived)
  values ('DCAPP0000002', '26/00002/HOU', 'PP-0001', 'HOU', 'APP', 'Garden shed', '2 LOW ROAD', 'ASMITH', '2026-11-20 00:00:00');
