-- Jalbeno database, PostgreSQL: the tables the program reads and writes.

DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'SecurityAdmin') THEN
        CREATE ROLE "SecurityAdmin" NOLOGIN;
    END IF;
END
$$;

CREATE TABLE ts_dataversion (
    id serial PRIMARY KEY,
    version integer NOT NULL
);

INSERT INTO ts_dataversion (version) VALUES (400);

CREATE TABLE ts_user (
    id serial PRIMARY KEY,
    login text NOT NULL UNIQUE,
    fullusername text,
    active boolean NOT NULL DEFAULT true
);

CREATE TABLE ts_userlicense (
    id serial PRIMARY KEY,
    userid integer NOT NULL REFERENCES ts_user (id) ON DELETE CASCADE,
    product integer NOT NULL,
    licensetype integer NOT NULL
);

-- username '' holds the global settings
CREATE TABLE ts_setting (
    section text NOT NULL,
    key text NOT NULL,
    username text NOT NULL DEFAULT '',
    value text,
    PRIMARY KEY (section, key, username)
);

CREATE TABLE ts_lastlogin (
    username text NOT NULL,
    hostname text NOT NULL,
    logintime timestamp NOT NULL,
    autoupdate boolean NOT NULL DEFAULT false,
    updateurl text,
    PRIMARY KEY (username, hostname)
);

INSERT INTO ts_setting (section, key, value) VALUES ('DBSetting', 'MainTitel', NULL), ('DBSetting', 'MainBackColorARGB', '0');

-- The remote daily schedule (005): persons, productions, activities, casts, plans and free days.
CREATE TABLE ts_ownergroup (
    ownergroupid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_department (
    departmentid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_contracttype (
    contracttypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_person (
    personid serial PRIMARY KEY,
    lastname text NOT NULL DEFAULT '',
    firstname text,
    matchcode text,
    iscompany boolean NOT NULL DEFAULT false,
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid)
);

CREATE TABLE ts_contract (
    contractid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    contracttypeid integer REFERENCES ts_contracttype (contracttypeid),
    departmentid integer REFERENCES ts_department (departmentid),
    startdate date NOT NULL,
    enddate date
);

CREATE TABLE ts_season (
    seasonid serial PRIMARY KEY,
    name text,
    startdate date,
    enddate date
);

CREATE TABLE ts_production (
    productionid serial PRIMARY KEY,
    name text NOT NULL,
    parentproductionid integer REFERENCES ts_production (productionid),
    issolirehearsal boolean NOT NULL DEFAULT false
);

-- role 0 is "no role"
CREATE TABLE ts_role (
    roleid serial PRIMARY KEY,
    productionid integer REFERENCES ts_production (productionid),
    name text NOT NULL DEFAULT ''
);

INSERT INTO ts_role (roleid, name) VALUES (0, '');

CREATE TABLE ts_activitytype (
    activitytypeid serial PRIMARY KEY,
    name text NOT NULL,
    basecategory integer NOT NULL DEFAULT 0
);

-- the empty stage new activities start on
CREATE TABLE ts_location (
    locationid serial PRIMARY KEY,
    name text NOT NULL,
    isemptystage boolean NOT NULL DEFAULT false
);

INSERT INTO ts_location (name, isemptystage) VALUES ('-', true);

CREATE TABLE ts_activity (
    activityid serial PRIMARY KEY,
    activitytypeid integer REFERENCES ts_activitytype (activitytypeid),
    productionid integer REFERENCES ts_production (productionid),
    seasonid integer REFERENCES ts_season (seasonid),
    locationid integer REFERENCES ts_location (locationid),
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid),
    starttime timestamp NOT NULL,
    endtime timestamp NOT NULL
);

CREATE TABLE ts_cast (
    castid serial PRIMARY KEY,
    activityid integer NOT NULL REFERENCES ts_activity (activityid) ON DELETE CASCADE,
    personid integer NOT NULL REFERENCES ts_person (personid),
    roleid integer NOT NULL DEFAULT 0 REFERENCES ts_role (roleid),
    ypos integer NOT NULL DEFAULT 0,
    castorderindex integer NOT NULL DEFAULT 0,
    needstart timestamp,
    needend timestamp,
    canceled boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_basiccast (
    basiccastid serial PRIMARY KEY,
    productionid integer REFERENCES ts_production (productionid),
    seasonid integer REFERENCES ts_season (seasonid),
    roleid integer NOT NULL DEFAULT 0 REFERENCES ts_role (roleid),
    personid integer NOT NULL REFERENCES ts_person (personid),
    groupposition integer NOT NULL DEFAULT 0,
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid)
);

CREATE TABLE ts_castrepertoire (
    castrepertoireid serial PRIMARY KEY,
    productionid integer REFERENCES ts_production (productionid),
    personid integer NOT NULL REFERENCES ts_person (personid),
    roleid integer NOT NULL REFERENCES ts_role (roleid)
);

-- kind: the plan (1 = daily schedule); settings as JSON
CREATE TABLE ts_planlayout (
    planlayoutid serial PRIMARY KEY,
    kind integer NOT NULL,
    name text,
    settings text
);

CREATE TABLE ts_absence (
    absenceid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    absencedate date NOT NULL,
    kind text
);

-- issue 6
-- the persons of the contact forms are those of ts_person; their given SQL reads them as "Persons"
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS street text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS postcode text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS city text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS phone text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS email text;
CREATE VIEW persons AS SELECT * FROM ts_person;

CREATE TABLE personadditionaldatatype (
    personadditionaldatatypeid serial PRIMARY KEY,
    name text NOT NULL,
    typ integer NOT NULL DEFAULT 0,
    note text,
    isinactive boolean NOT NULL DEFAULT false
);

CREATE TABLE personadditionaldata (
    personadditionaldataid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    personadditionaldatatypeid integer NOT NULL REFERENCES personadditionaldatatype (personadditionaldatatypeid) ON DELETE CASCADE,
    zdint integer,
    zddate timestamp,
    zdtext text
);

-- columns: the person columns the address list shows, separated by commas
CREATE TABLE addressplan (
    addressplanid serial PRIMARY KEY,
    name text NOT NULL,
    columns text NOT NULL
);

CREATE TABLE persstatus (
    persstatusid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    status text,
    startdate timestamp,
    enddate timestamp
);

CREATE TABLE qualification (
    qualificationid serial PRIMARY KEY,
    name text NOT NULL,
    module bigint NOT NULL DEFAULT 0
);
-- issue 9 (budget: activities, productions, costs, workforce calculation); tables other parts may define too are
-- created only when missing and get the columns read here added
CREATE TABLE IF NOT EXISTS ts_location (locationid serial PRIMARY KEY);
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS shortname text;
CREATE TABLE IF NOT EXISTS ts_activitytype (activitytypeid serial PRIMARY KEY);
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS shortname text;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS basecategory integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS isinternal boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_genre (genreid serial PRIMARY KEY);
ALTER TABLE ts_genre ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_production (productionid serial PRIMARY KEY);
ALTER TABLE ts_production ADD COLUMN IF NOT EXISTS genreid integer;
CREATE TABLE IF NOT EXISTS ts_season (seasonid serial PRIMARY KEY);
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS startdate timestamp;
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS enddate timestamp;
CREATE TABLE IF NOT EXISTS ts_pricecategory (pricecategoryid serial PRIMARY KEY);
ALTER TABLE ts_pricecategory ADD COLUMN IF NOT EXISTS shortname text;
ALTER TABLE ts_pricecategory ADD COLUMN IF NOT EXISTS averagepricefull double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_pricecategory ADD COLUMN IF NOT EXISTS averagepriceempty double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_pricecategory ADD COLUMN IF NOT EXISTS incomemax double precision;
CREATE TABLE IF NOT EXISTS ts_costunit (costunitid serial PRIMARY KEY);
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS number text;
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS description text;
CREATE TABLE IF NOT EXISTS ts_activity (activityid serial PRIMARY KEY);
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS title text;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS activitytypeid integer;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS productionid integer;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS pricecategoryid integer;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS costunitid integer;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS seasonid integer;
CREATE TABLE IF NOT EXISTS ts_activitybreak (activitybreakid serial PRIMARY KEY);
ALTER TABLE ts_activitybreak ADD COLUMN IF NOT EXISTS activityid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitybreak ADD COLUMN IF NOT EXISTS start timestamp;
ALTER TABLE ts_activitybreak ADD COLUMN IF NOT EXISTS duration integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_activitydetails (activitydetailsid serial PRIMARY KEY);
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS activityid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS pricecategoryid integer;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS visitorsquota integer;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS actualvisitors integer;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS numberofseats integer;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS incomebestcase double precision;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS incomeworstcase double precision;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS incomeactual double precision;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS incomeactualistemporary boolean NOT NULL DEFAULT false;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS incomemax double precision;
ALTER TABLE ts_activitydetails ADD COLUMN IF NOT EXISTS budgetnote text;
CREATE TABLE IF NOT EXISTS ts_productioncosttype (productioncosttypeid serial PRIMARY KEY);
ALTER TABLE ts_productioncosttype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_productioncosttype ADD COLUMN IF NOT EXISTS costorincome integer NOT NULL DEFAULT 0;
ALTER TABLE ts_productioncosttype ADD COLUMN IF NOT EXISTS properformance integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_activitycosts (activitycostsid serial PRIMARY KEY);
ALTER TABLE ts_activitycosts ADD COLUMN IF NOT EXISTS activityid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitycosts ADD COLUMN IF NOT EXISTS productioncosttypeid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitycosts ADD COLUMN IF NOT EXISTS plannedvalue double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_activitycosts ADD COLUMN IF NOT EXISTS actualvalue double precision;
CREATE TABLE IF NOT EXISTS ts_productioncosts (productioncostsid serial PRIMARY KEY);
ALTER TABLE ts_productioncosts ADD COLUMN IF NOT EXISTS productionid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_productioncosts ADD COLUMN IF NOT EXISTS productioncosttypeid integer;
ALTER TABLE ts_productioncosts ADD COLUMN IF NOT EXISTS calculationdate timestamp;
ALTER TABLE ts_productioncosts ADD COLUMN IF NOT EXISTS projectedcosts double precision NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_calendar (calendarid serial PRIMARY KEY);
ALTER TABLE ts_calendar ADD COLUMN IF NOT EXISTS day timestamp;
ALTER TABLE ts_calendar ADD COLUMN IF NOT EXISTS capacityoffset double precision NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_roletype (roletypeid serial PRIMARY KEY);
ALTER TABLE ts_roletype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_roletype ADD COLUMN IF NOT EXISTS maintypecategoryarea integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_role (roleid serial PRIMARY KEY);
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS productionid integer;
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS roletypeid integer;
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS shortname text;
CREATE TABLE IF NOT EXISTS ts_ownergroup (ownergroupid serial PRIMARY KEY);
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_holiday (holidayid serial PRIMARY KEY);
ALTER TABLE ts_holiday ADD COLUMN IF NOT EXISTS date timestamp;
ALTER TABLE ts_holiday ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_taxes (taxid serial PRIMARY KEY);
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS salestaxtype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS salestaxvalue double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS validfrom timestamp;
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS validto timestamp;
CREATE TABLE IF NOT EXISTS ts_activitypersoncapacity (activitypersoncapacityid serial PRIMARY KEY);
ALTER TABLE ts_activitypersoncapacity ADD COLUMN IF NOT EXISTS activityid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitypersoncapacity ADD COLUMN IF NOT EXISTS capacityoffset double precision NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_costcenter (costcenterid serial PRIMARY KEY);
ALTER TABLE ts_costcenter ADD COLUMN IF NOT EXISTS number text;
ALTER TABLE ts_costcenter ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_contracttype (contracttypeid serial PRIMARY KEY);
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS dues double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS withsalestax boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_contractapprovalstatus (contractapprovalstatusid serial PRIMARY KEY);
ALTER TABLE ts_contractapprovalstatus ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_perscontractdatestatus (perscontractdatestatusid serial PRIMARY KEY);
ALTER TABLE ts_perscontractdatestatus ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_contract (contractid serial PRIMARY KEY);
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS personid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS startdate timestamp;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS enddate timestamp;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS contracttypeid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS contractapprovalstatusid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS costcenterid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS ownergroupid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS agencypercent double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS monthlyfee double precision NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_contractengagement (engagementid serial PRIMARY KEY);
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS contractid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS roleid integer;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS paytype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS performancefee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS rehearsalfee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS flatfee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS flatfeedate timestamp;
CREATE TABLE IF NOT EXISTS ts_timeaccount (timeaccountid serial PRIMARY KEY);
ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS formula integer NOT NULL DEFAULT 0;
ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS maturitycosttype integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_caststatus (caststatusid serial PRIMARY KEY);
ALTER TABLE ts_caststatus ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_cast (castid serial PRIMARY KEY);
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS activityid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS roleid integer;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS contractid integer;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS caststatusid integer;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS perscontractdatestatusid integer;
CREATE TABLE IF NOT EXISTS ts_basiccast (basiccastid serial PRIMARY KEY);
ALTER TABLE ts_basiccast ADD COLUMN IF NOT EXISTS roleid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_basiccast ADD COLUMN IF NOT EXISTS seasonid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_basiccast ADD COLUMN IF NOT EXISTS contractid integer;
CREATE TABLE IF NOT EXISTS ts_role_season (rolesesonid serial PRIMARY KEY);
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS roleid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS seasonid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS rolenotneeded boolean NOT NULL DEFAULT false;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS performancefee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS rehearsalfee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS paytype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS agencypercent double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_role_season ADD COLUMN IF NOT EXISTS duespercent double precision NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_usergroup (usergroupid serial PRIMARY KEY);
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS userid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS ownergroupid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS permissionarea integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS haswriteright boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_ownergroup (ownergroupid serial PRIMARY KEY);
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS modul bigint NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_role (roleid serial PRIMARY KEY);
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS ownergroupid integer;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS personnelno text;

-- issue 10
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS modul bigint NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS ts_personattachmentcategory (
    personattachmentcategoryid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE IF NOT EXISTS ts_workversion (
    workversionid serial PRIMARY KEY,
    name text,
    additionalmaterial text,
    royaltychoreographypercentage double precision,
    royaltymusicpercentage double precision
);

CREATE TABLE IF NOT EXISTS ts_noteresourcetype (
    noteresourcetypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE IF NOT EXISTS ts_resource (
    resourceid serial PRIMARY KEY,
    name text,
    count integer NOT NULL DEFAULT 0,
    code text,
    note text,
    islocked boolean NOT NULL DEFAULT false,
    ownerid integer REFERENCES ts_ownergroup (ownergroupid),
    locationid integer REFERENCES ts_location (locationid),
    workversionid integer REFERENCES ts_workversion (workversionid),
    noteresourcetypeid integer REFERENCES ts_noteresourcetype (noteresourcetypeid)
);

CREATE TABLE IF NOT EXISTS ts_resourceobjectcondition (
    resourceobjectconditionid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE IF NOT EXISTS ts_resourceobject (
    resourceobjectid serial PRIMARY KEY,
    resourceid integer REFERENCES ts_resource (resourceid) ON DELETE CASCADE,
    name text,
    identificationcode text,
    resourcevalue double precision,
    isarranged boolean NOT NULL DEFAULT false,
    isinactive boolean NOT NULL DEFAULT false,
    islocked boolean NOT NULL DEFAULT false,
    note text,
    conditionid integer REFERENCES ts_resourceobjectcondition (resourceobjectconditionid)
);

CREATE TABLE IF NOT EXISTS ts_resourceobjectborrow (
    resourceobjectborrowid serial PRIMARY KEY,
    resourceobjectid integer REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    personid integer REFERENCES ts_person (personid) ON DELETE SET NULL,
    startdate timestamp,
    enddate timestamp,
    note text
);

CREATE TABLE IF NOT EXISTS ts_scoretype (
    scoretypeid serial PRIMARY KEY,
    name text NOT NULL,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ts_scoretyperesourcetype (
    scoretyperesourcetypeid serial PRIMARY KEY,
    scoretypeid integer NOT NULL REFERENCES ts_scoretype (scoretypeid) ON DELETE CASCADE,
    noteresourcetypeid integer NOT NULL REFERENCES ts_noteresourcetype (noteresourcetypeid),
    isoptional boolean NOT NULL DEFAULT false,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ts_resourcecontainer (
    resourcecontainerid serial PRIMARY KEY,
    workversionid integer REFERENCES ts_workversion (workversionid),
    code text,
    islocked boolean NOT NULL DEFAULT false,
    locationid integer REFERENCES ts_location (locationid)
);

ALTER TABLE ts_resource ADD COLUMN IF NOT EXISTS resourcecontainerid integer REFERENCES ts_resourcecontainer (resourcecontainerid),
    ADD COLUMN IF NOT EXISTS publisherid integer REFERENCES ts_person (personid) ON DELETE SET NULL;

CREATE TABLE IF NOT EXISTS ts_template (
    templateid serial PRIMARY KEY,
    name text,
    report integer NOT NULL DEFAULT 0,
    filename text
);

CREATE TABLE IF NOT EXISTS ts_resourcetype (
    resourcetypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE IF NOT EXISTS ts_resourcefieldtype (
    resourcefieldtypeid serial PRIMARY KEY,
    name text NOT NULL
);

ALTER TABLE ts_resource ADD COLUMN IF NOT EXISTS resourcetypeid integer REFERENCES ts_resourcetype (resourcetypeid),
    ADD COLUMN IF NOT EXISTS rentalfee numeric(12, 2);

ALTER TABLE ts_resourcecontainer ADD COLUMN IF NOT EXISTS name text, ADD COLUMN IF NOT EXISTS roleid integer REFERENCES ts_role (roleid);

CREATE TABLE IF NOT EXISTS ts_resourcefielddata (
    resourcefielddataid serial PRIMARY KEY,
    resourceid integer NOT NULL REFERENCES ts_resource (resourceid) ON DELETE CASCADE,
    resourcefieldtypeid integer NOT NULL REFERENCES ts_resourcefieldtype (resourcefieldtypeid),
    datavalue text
);

CREATE TABLE IF NOT EXISTS ts_resourcecontainerpart (
    resourcecontainerpartid serial PRIMARY KEY,
    resourceid integer NOT NULL REFERENCES ts_resource (resourceid) ON DELETE CASCADE,
    resourcecontainerid integer NOT NULL REFERENCES ts_resourcecontainer (resourcecontainerid) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS ts_resourceobjectpersons (
    resourceobjectpersonsid serial PRIMARY KEY,
    resourceobjectid integer NOT NULL REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    costumedesignid integer REFERENCES ts_resourcecontainer (resourcecontainerid),
    personid integer REFERENCES ts_person (personid) ON DELETE SET NULL,
    note text
);
-- issue 11
ALTER TABLE ts_user ADD COLUMN IF NOT EXISTS primarygroupid integer;
CREATE TABLE IF NOT EXISTS ts_ownergroup (ownergroupid serial PRIMARY KEY);
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS modul bigint NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_person (personid serial PRIMARY KEY);
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS firstname text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS lastname text;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS ownergroupid integer;
CREATE TABLE IF NOT EXISTS ts_costunit (costunitid serial PRIMARY KEY);
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS productionid integer;
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS bookablefrom timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_costunit ADD COLUMN IF NOT EXISTS bookableto timestamp NOT NULL DEFAULT '9999-12-31';
CREATE TABLE IF NOT EXISTS ts_production (productionid serial PRIMARY KEY);
ALTER TABLE ts_production ADD COLUMN IF NOT EXISTS performancebackcolorargb integer NOT NULL DEFAULT 0;
ALTER TABLE ts_production ADD COLUMN IF NOT EXISTS premieredate timestamp;
ALTER TABLE ts_production ADD COLUMN IF NOT EXISTS premiereactivityshortname text;
CREATE TABLE IF NOT EXISTS ts_contract (contractid serial PRIMARY KEY);
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS personid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS enddate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS costunitid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS externalcontractno text;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS contracttypeid integer;
ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS notes text;
CREATE TABLE IF NOT EXISTS ts_contracttype (contracttypeid serial PRIMARY KEY);
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS canhavetravels boolean NOT NULL DEFAULT true;
CREATE TABLE IF NOT EXISTS ts_contractdetail (contractid integer PRIMARY KEY);
ALTER TABLE ts_contractdetail ADD COLUMN IF NOT EXISTS journeyisorganizedbyus boolean;
ALTER TABLE ts_contractdetail ADD COLUMN IF NOT EXISTS accommodationisorganizedbyus boolean;
CREATE TABLE IF NOT EXISTS ts_contractengagement (engagementid serial PRIMARY KEY);
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS contractid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS productionid integer;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS costunitid integer;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS enddate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS roleid integer;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS paytype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS performancefee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS rehearsalfee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS flatfee double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_contractengagement ADD COLUMN IF NOT EXISTS flatfeedate timestamp;
CREATE TABLE IF NOT EXISTS ts_taxes (taxid serial PRIMARY KEY);
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS salestaxtype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS salestaxvalue double precision NOT NULL DEFAULT 0;
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS validfrom timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_taxes ADD COLUMN IF NOT EXISTS validto timestamp NOT NULL DEFAULT '1900-01-01';
CREATE TABLE IF NOT EXISTS ts_template (templateid serial PRIMARY KEY);
ALTER TABLE ts_template ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_template ADD COLUMN IF NOT EXISTS reporttype integer NOT NULL DEFAULT 0;
ALTER TABLE ts_template ADD COLUMN IF NOT EXISTS report integer NOT NULL DEFAULT 0;
ALTER TABLE ts_template ADD COLUMN IF NOT EXISTS filename text;
CREATE TABLE IF NOT EXISTS ts_locationgroup (locationgroupid serial PRIMARY KEY);
ALTER TABLE ts_locationgroup ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_locationgroup ADD COLUMN IF NOT EXISTS shortname text;
ALTER TABLE ts_locationgroup ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_location (locationid serial PRIMARY KEY);
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS shortname text;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS isaccommodation boolean NOT NULL DEFAULT false;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS isinactive boolean NOT NULL DEFAULT false;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS locationgroupid integer;
ALTER TABLE ts_location ADD COLUMN IF NOT EXISTS backcolorargb integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_holiday (holidayid serial PRIMARY KEY);
ALTER TABLE ts_holiday ADD COLUMN IF NOT EXISTS date timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_holiday ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_season (seasonid serial PRIMARY KEY);
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_season ADD COLUMN IF NOT EXISTS enddate timestamp NOT NULL DEFAULT '1900-01-01';
CREATE TABLE IF NOT EXISTS ts_usergroup (usergroupid serial PRIMARY KEY);
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS userid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS ownergroupid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS permissionarea integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS haswriteright boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_travelsteptype (steptypeid serial PRIMARY KEY);
ALTER TABLE ts_travelsteptype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_travelsteptype ADD COLUMN IF NOT EXISTS isovernightstay boolean NOT NULL DEFAULT false;
ALTER TABLE ts_travelsteptype ADD COLUMN IF NOT EXISTS isjourney boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_travel (travelid serial PRIMARY KEY);
ALTER TABLE ts_travel ADD COLUMN IF NOT EXISTS personid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travel ADD COLUMN IF NOT EXISTS contractid integer;
ALTER TABLE ts_travel ADD COLUMN IF NOT EXISTS ownergroupid integer;
ALTER TABLE ts_travel ADD COLUMN IF NOT EXISTS costunitid integer;
ALTER TABLE ts_travel ADD COLUMN IF NOT EXISTS description text;
CREATE TABLE IF NOT EXISTS ts_travelstep (travelstepid serial PRIMARY KEY);
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS travelid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS steptypeid integer;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS payedbytravler boolean;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS costs numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS dailycosts numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS bookingstatus integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS enddate timestamp;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS notes text;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS apartmentid integer;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS invoiceid integer;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS parentstepid integer;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS islocked boolean NOT NULL DEFAULT false;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS differentinvoicerecipientid integer;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS organisation text;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS fromlocation text;
ALTER TABLE ts_travelstep ADD COLUMN IF NOT EXISTS destination text;
CREATE TABLE IF NOT EXISTS ts_invoice (invoiceid serial PRIMARY KEY);
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS invoicenumber integer NOT NULL DEFAULT 0;
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS invoicedate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS recipientid integer;
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS ownergroupid integer;
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS note text;
ALTER TABLE ts_invoice ADD COLUMN IF NOT EXISTS status integer NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_invoiceposition (invoicepositionid serial PRIMARY KEY);
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS invoiceid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS position integer NOT NULL DEFAULT 0;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS quantity numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS netprice numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS tax numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS description text;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS costunitid integer;
ALTER TABLE ts_invoiceposition ADD COLUMN IF NOT EXISTS performancedate timestamp;
CREATE TABLE IF NOT EXISTS ts_resourceobjectborrowset (borrowsetid serial PRIMARY KEY);
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS personid integer;
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS productionid integer;
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS ownergroupid integer;
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS invoiceid integer;
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS lumpsum numeric;
ALTER TABLE ts_resourceobjectborrowset ADD COLUMN IF NOT EXISTS note text;
CREATE TABLE IF NOT EXISTS ts_resourceobjectborrow (borrowid serial PRIMARY KEY);
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS borrowsetid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS resourceobjectname text;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS note text;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS startdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS enddate timestamp;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS quantity numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS rentalfee numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_resourceobjectborrow ADD COLUMN IF NOT EXISTS cleaningcost numeric NOT NULL DEFAULT 0;
CREATE TABLE IF NOT EXISTS ts_cleaningtype (cleaningtypeid serial PRIMARY KEY);
ALTER TABLE ts_cleaningtype ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_cleaningtype ADD COLUMN IF NOT EXISTS groupingmark text;
CREATE TABLE IF NOT EXISTS ts_cleaningcost (cleaningcostid serial PRIMARY KEY);
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS name text;
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS code text;
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS netprice numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS cleaningtypeid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS validfrom timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_cleaningcost ADD COLUMN IF NOT EXISTS validto timestamp NOT NULL DEFAULT '1900-01-01';
CREATE TABLE IF NOT EXISTS ts_cleaning (cleaningid serial PRIMARY KEY);
ALTER TABLE ts_cleaning ADD COLUMN IF NOT EXISTS locationid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_cleaning ADD COLUMN IF NOT EXISTS cleaningcostid integer;
ALTER TABLE ts_cleaning ADD COLUMN IF NOT EXISTS cleaningdate timestamp NOT NULL DEFAULT '1900-01-01';
ALTER TABLE ts_cleaning ADD COLUMN IF NOT EXISTS quantity numeric NOT NULL DEFAULT 0;
ALTER TABLE ts_cleaning ADD COLUMN IF NOT EXISTS notes text;
CREATE TABLE IF NOT EXISTS ts_travelstepstemplate (travelstepstemplateid serial PRIMARY KEY);
ALTER TABLE ts_travelstepstemplate ADD COLUMN IF NOT EXISTS name text;
CREATE TABLE IF NOT EXISTS ts_travelstepstemplatestep (travelsteptemplatestepid serial PRIMARY KEY);
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS travelstepstemplateid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS parenttravelsteptemplatestepid integer;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS steptypeid integer;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS payedbytravler boolean;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS organisation text;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS fromlocation text;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS destination text;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS notes text;
ALTER TABLE ts_travelstepstemplatestep ADD COLUMN IF NOT EXISTS duration integer NOT NULL DEFAULT 0;
-- issue 8
CREATE TABLE ts_budget (
    budgetid serial PRIMARY KEY,
    name text,
    closed boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_orderapprovalstatus (
    orderapprovalstatusid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_orderpaymentstatustype (
    orderpaymentstatustypeid serial PRIMARY KEY,
    name text,
    exportcode text
);

CREATE TABLE ts_order (
    orderid serial PRIMARY KEY,
    ordernumber text,
    subject text,
    ordertype integer NOT NULL DEFAULT 0,
    orderdate timestamp,
    amount double precision NOT NULL DEFAULT 0,
    payedamount double precision NOT NULL DEFAULT 0,
    budgetid integer REFERENCES ts_budget (budgetid),
    orderapprovalstatusid integer REFERENCES ts_orderapprovalstatus (orderapprovalstatusid),
    paymentstatustypeid integer REFERENCES ts_orderpaymentstatustype (orderpaymentstatustypeid)
);

ALTER TABLE ts_planlayout ADD COLUMN IF NOT EXISTS note text, ADD COLUMN IF NOT EXISTS planart integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS ownergroupid integer, ADD COLUMN IF NOT EXISTS columns text;

ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS ispublic boolean NOT NULL DEFAULT false;
-- ts_usergroup: see issue 6 above
-- issue 7
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS modul bigint NOT NULL DEFAULT 0;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS ownergroupid integer, ADD COLUMN IF NOT EXISTS showemptypermanentposts boolean NOT NULL DEFAULT false;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS shortname text;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS title text, ADD COLUMN IF NOT EXISTS iscanceled boolean NOT NULL DEFAULT false;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS contractid integer, ADD COLUMN IF NOT EXISTS iscover boolean NOT NULL DEFAULT false, ADD COLUMN IF NOT EXISTS note text;
CREATE TABLE workarea (workareaid serial PRIMARY KEY, departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE, name text, sort integer NOT NULL DEFAULT 0);
CREATE TABLE contractdepartment (contractdepartmentid serial PRIMARY KEY, contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE,
    workareaid integer NOT NULL REFERENCES workarea (workareaid) ON DELETE CASCADE, startdate timestamp NOT NULL, enddate timestamp NOT NULL, sort integer NOT NULL DEFAULT 0);
CREATE TABLE castcredittypes (castcredittypeid serial PRIMARY KEY, name text);
CREATE TABLE castcredits (castcreditid serial PRIMARY KEY, contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE, castcredittypeid integer,
    acquiredondate timestamp NOT NULL, servicecastid integer, replacementcastid integer, note text, isredeemed boolean NOT NULL DEFAULT false);
ALTER TABLE ts_resourceobject ADD COLUMN IF NOT EXISTS personid integer;
-- issue 9 (performance budget report: genre sort for the grouping by genre)
ALTER TABLE ts_genre ADD COLUMN IF NOT EXISTS sort integer NOT NULL DEFAULT 0;
ALTER TABLE ts_ownergroup ADD COLUMN IF NOT EXISTS vacantcastcalculationby integer NOT NULL DEFAULT 0;
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS isproductionteam boolean NOT NULL DEFAULT false;

-- issue 5
-- Duty rosters (002/004/012 Perso): contracts, departments, shift types, roster entries, roster periods and release.

ALTER TABLE ts_user ADD COLUMN IF NOT EXISTS personid integer;

ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS startdate timestamp;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS enddate timestamp;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS stageid integer;
ALTER TABLE ts_activity ADD COLUMN IF NOT EXISTS activitystatustype integer NOT NULL DEFAULT 0;

ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS activitytypecategory integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS ispublic boolean NOT NULL DEFAULT false;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS backcolorargb integer NOT NULL DEFAULT 0;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS forecolorargb integer NOT NULL DEFAULT 0;

-- ts_basiccast: as above

ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS iscanceled boolean NOT NULL DEFAULT false;
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS description text;

ALTER TABLE ts_production ADD COLUMN IF NOT EXISTS code text;

-- ts_season: as above

CREATE TABLE ts_stage (
    stageid serial PRIMARY KEY,
    name text,
    shortname text
);

CREATE TABLE ts_technicaljob (
    technicaljobid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    name text,
    workareagroupid integer NOT NULL DEFAULT 0,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL
);

ALTER TABLE workarea ADD COLUMN IF NOT EXISTS shortname text;

CREATE TABLE ts_workareagroup (
    workareagroupid serial PRIMARY KEY,
    name text,
    shortname text,
    workareaids text
);

CREATE TABLE ts_mailinglist (
    mailinglistid serial PRIMARY KEY,
    name text,
    addresses text
);

CREATE TABLE ts_dutyrosterperiodstatus (
    statusid serial PRIMARY KEY,
    name text,
    isreadonlystatus boolean NOT NULL DEFAULT false,
    isreleasedstatus boolean NOT NULL DEFAULT false,
    isclosestatus boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_dutyrosterreleasemodel (
    releasemodelid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_dutyrosterreleaseworkflow (
    workflowid serial PRIMARY KEY,
    releasemodelid integer NOT NULL DEFAULT 0,
    fromstatusid integer,
    tostatusid integer NOT NULL DEFAULT 0,
    usergroup text,
    notifyheadofdepartment boolean NOT NULL DEFAULT false,
    copydutyrostertargetid integer,
    mailinglistid integer
);

CREATE TABLE ts_shifttype (
    shifttypeid serial PRIMARY KEY,
    name text,
    shortcut text,
    code text,
    isinactive boolean NOT NULL DEFAULT false,
    isabsence boolean NOT NULL DEFAULT false,
    departmentid integer,
    startminute integer,
    endminute integer,
    timeaccountid integer,
    backcolorargb integer NOT NULL DEFAULT 0,
    forecolorargb integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_bonus (
    bonusid serial PRIMARY KEY,
    name text,
    ispresencebonus boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_bonusvalue (
    bonusvalueid serial PRIMARY KEY,
    dutyrosterid integer NOT NULL DEFAULT 0,
    bonusid integer NOT NULL DEFAULT 0,
    value double precision NOT NULL DEFAULT 0
);

-- ts_costunit: as above

CREATE TABLE ts_costunitworkingtime (
    costunitworkingtimeid serial PRIMARY KEY,
    dutyrosterid integer NOT NULL DEFAULT 0,
    shift integer NOT NULL DEFAULT 0,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    minutes integer NOT NULL DEFAULT 0,
    costunitid integer,
    activityid integer,
    technicaljobid integer
);

ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS dutyrosterheadername text;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS dutyrosterreleasemodelid integer;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS headofdepartmentid integer;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS monthcloseduntil timestamp;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS permissiondataentry integer NOT NULL DEFAULT 0;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS autoscheduletasks boolean NOT NULL DEFAULT false;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS modul integer NOT NULL DEFAULT 0;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS defaultshiftbeginperiods text;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS printpermission integer NOT NULL DEFAULT 0;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS seperateshiftnotes boolean NOT NULL DEFAULT false;
ALTER TABLE ts_department ADD COLUMN IF NOT EXISTS cell integer NOT NULL DEFAULT 0;

CREATE TABLE ts_departmentbonus (
    departmentbonusid serial PRIMARY KEY,
    departmentid integer NOT NULL DEFAULT 0,
    bonusid integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_dutyroster (
    dutyrosterid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    dutyrostertypeid integer NOT NULL DEFAULT 0,
    date timestamp NOT NULL,
    shift1start timestamp,
    shift1end timestamp,
    shift1typeid integer,
    shift1note text,
    shift2start timestamp,
    shift2end timestamp,
    shift2typeid integer,
    shift2note text,
    shift3start timestamp,
    shift3end timestamp,
    shift3typeid integer,
    shift3note text,
    note text,
    totalworkingminutes integer NOT NULL DEFAULT 0,
    regularworkingtimeminutes integer NOT NULL DEFAULT 0,
    regularworkingtimeismanual boolean NOT NULL DEFAULT false,
    paidoffworkingminutes integer NOT NULL DEFAULT 0,
    otherworkingminutes integer NOT NULL DEFAULT 0,
    dayoffcount double precision NOT NULL DEFAULT 0,
    dayoffcredit double precision NOT NULL DEFAULT 0,
    isdayoffcountmanual boolean NOT NULL DEFAULT false,
    isdayoffcreditmanual boolean NOT NULL DEFAULT false,
    islocked boolean NOT NULL DEFAULT false,
    hasnobreak boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_dutyrosterperiod (
    dutyrosterperiodid serial PRIMARY KEY,
    departmentid integer NOT NULL DEFAULT 0,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    statusid integer
);

CREATE TABLE ts_persoparameter (
    persoparameterid serial PRIMARY KEY,
    name text,
    nighttimesleepminutes integer NOT NULL DEFAULT 0,
    minimumfreetimeminutes integer NOT NULL DEFAULT 0,
    check24hourmaxworkingtime boolean NOT NULL DEFAULT false,
    maxworkingtime integer NOT NULL DEFAULT 0,
    dynamicassignregularworkingtime boolean NOT NULL DEFAULT false,
    sicktimefromquota boolean NOT NULL DEFAULT false,
    freedaysperweek integer NOT NULL DEFAULT 0,
    policysettingsxml text,
    breakrulesxml text
);

CREATE TABLE ts_rostertype (
    rostertypeid serial PRIMARY KEY,
    name text,
    dutyrosterentrytyperank integer,
    isworkingplan boolean NOT NULL DEFAULT false,
    isregularplan boolean NOT NULL DEFAULT false
);

ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS isminute boolean NOT NULL DEFAULT false;
ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS isfreeday boolean NOT NULL DEFAULT false;
ALTER TABLE ts_timeaccount ADD COLUMN IF NOT EXISTS settingsxml text;

CREATE TABLE ts_contactcategory (
    contactcategoryid serial PRIMARY KEY,
    name text,
    personcategorytype integer NOT NULL DEFAULT 0
);

ALTER TABLE ts_contract ADD COLUMN IF NOT EXISTS dailyworkingminutes integer NOT NULL DEFAULT 0;

ALTER TABLE contractdepartment ADD COLUMN IF NOT EXISTS sortkey text;
ALTER TABLE contractdepartment ADD COLUMN IF NOT EXISTS defaultworkareagroupid integer;
ALTER TABLE contractdepartment ADD COLUMN IF NOT EXISTS cancurrentuserwriteowndata boolean NOT NULL DEFAULT false;
ALTER TABLE contractdepartment ADD COLUMN IF NOT EXISTS cancurrentuserwriteownregulardata boolean NOT NULL DEFAULT false;

CREATE TABLE ts_contractproduction (
    contractproductionid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    productionid integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp
);

ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS contracttypescategory integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS persoparameterid integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS unpaidovertimeminutes integer NOT NULL DEFAULT 0;
ALTER TABLE ts_contracttype ADD COLUMN IF NOT EXISTS freeweekdays text;

ALTER TABLE persstatus ADD COLUMN IF NOT EXISTS shifttypeid integer;
ALTER TABLE persstatus ADD COLUMN IF NOT EXISTS iscanceled boolean NOT NULL DEFAULT false;

ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS birthdate timestamp;
ALTER TABLE ts_person ADD COLUMN IF NOT EXISTS contactcategoryid integer;

CREATE TABLE ts_statustyp (
    statustypid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_departmentuserright (
    departmentuserrightid serial PRIMARY KEY,
    departmentid integer NOT NULL DEFAULT 0,
    userid integer NOT NULL DEFAULT 0,
    noreadpastrosters boolean NOT NULL DEFAULT false,
    noreadunreleasedrosters boolean NOT NULL DEFAULT false
);

-- Data cleaning rule DutyRosterCleaningRule: deletes (or with infoonly only counts) the duty roster data dated
-- before enddate of departments whose month was closed for that date at least monthclosedfor months before;
-- with yearclosed only data of whole closed years. Gives the number of rows per table.
CREATE FUNCTION clearolddutyrosterdata(enddate timestamp, monthclosedfor integer, yearclosed boolean, infoonly boolean)
RETURNS TABLE (tablename text, rowcount bigint)
LANGUAGE plpgsql AS $$
DECLARE
    ids integer[];
BEGIN
    SELECT coalesce(array_agg(e.dutyrosterid), '{}') INTO ids
    FROM ts_dutyroster e
    WHERE e.date < enddate
      AND EXISTS (
          SELECT 1
          FROM contractdepartment cd
          JOIN workarea w ON w.workareaid = cd.workareaid
          JOIN ts_department d ON d.departmentid = w.departmentid
          WHERE cd.contractid = e.contractid
            AND coalesce(cd.startdate, '-infinity') <= e.date AND coalesce(cd.enddate, 'infinity') >= e.date::date
            AND e.date <= d.monthcloseduntil - make_interval(months => monthclosedfor)
            AND (NOT yearclosed OR make_date(extract(year FROM e.date)::integer, 12, 31) <= d.monthcloseduntil::date));

    tablename := 'ts_costunitworkingtime';
    SELECT count(*) INTO rowcount FROM ts_costunitworkingtime WHERE dutyrosterid = ANY (ids);
    RETURN NEXT;
    tablename := 'ts_bonusvalue';
    SELECT count(*) INTO rowcount FROM ts_bonusvalue WHERE dutyrosterid = ANY (ids);
    RETURN NEXT;
    tablename := 'ts_dutyroster';
    rowcount := coalesce(array_length(ids, 1), 0);
    RETURN NEXT;

    IF NOT infoonly THEN
        DELETE FROM ts_costunitworkingtime WHERE dutyrosterid = ANY (ids);
        DELETE FROM ts_bonusvalue WHERE dutyrosterid = ANY (ids);
        DELETE FROM ts_dutyroster WHERE dutyrosterid = ANY (ids);
    END IF;
END;
$$;
-- issue 8 (order documents: the order's cost centre and its person in charge)
ALTER TABLE ts_order ADD COLUMN IF NOT EXISTS costcenterid integer;
ALTER TABLE ts_costcenter ADD COLUMN IF NOT EXISTS personinchargeid integer;
-- issue 9 (contract costs grid: genre colours, user group options)
ALTER TABLE ts_genre ADD COLUMN IF NOT EXISTS backcolorargb integer NOT NULL DEFAULT 0;
ALTER TABLE ts_genre ADD COLUMN IF NOT EXISTS forecolorargb integer NOT NULL DEFAULT 0;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS optionsflag integer NOT NULL DEFAULT 0;
-- issue 7 (department time plan: casts, cast statuses, role needs, person statuses, rights)
ALTER TABLE ts_cast ADD COLUMN IF NOT EXISTS isreplacement boolean NOT NULL DEFAULT false, ADD COLUMN IF NOT EXISTS issecret boolean NOT NULL DEFAULT false,
    ADD COLUMN IF NOT EXISTS islocked boolean NOT NULL DEFAULT false, ADD COLUMN IF NOT EXISTS creditablevalue double precision,
    ADD COLUMN IF NOT EXISTS startoffsetminutes integer NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS endoffsetminutes integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS castbackcolorargb integer NOT NULL DEFAULT 0;
ALTER TABLE ts_caststatus ADD COLUMN IF NOT EXISTS nameshort text, ADD COLUMN IF NOT EXISTS defaultsecretstate boolean NOT NULL DEFAULT false;
CREATE TABLE IF NOT EXISTS ts_repertoirecategory (repertoirecategoryid serial PRIMARY KEY, name text, showinmodul bigint NOT NULL DEFAULT 0,
    understudyposition integer NOT NULL DEFAULT 0);
ALTER TABLE ts_role ADD COLUMN IF NOT EXISTS personcount integer NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS qualificationcategory integer;
ALTER TABLE workarea ADD COLUMN IF NOT EXISTS qualificationcategory integer;
ALTER TABLE ts_basiccast ADD COLUMN IF NOT EXISTS note text;
ALTER TABLE ts_technicaljob ADD COLUMN IF NOT EXISTS roleid integer, ADD COLUMN IF NOT EXISTS personcount integer NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS roletypeid integer;
ALTER TABLE ts_roletype ADD COLUMN IF NOT EXISTS departmentid integer, ADD COLUMN IF NOT EXISTS workareaids text;
ALTER TABLE ts_activitytype ADD COLUMN IF NOT EXISTS isartistic boolean NOT NULL DEFAULT false;
ALTER TABLE persstatus ADD COLUMN IF NOT EXISTS summary text;
ALTER TABLE ts_shifttype ADD COLUMN IF NOT EXISTS availablestatus integer NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS iscollectivestatus boolean NOT NULL DEFAULT false;
ALTER TABLE ts_usergroup ADD COLUMN IF NOT EXISTS hasdeleteright boolean NOT NULL DEFAULT false;
-- issue 7 (department time plan: sum columns and their formulas, production notes of a department)
CREATE TABLE IF NOT EXISTS ts_formulaconfiguration (formulaconfigurationid serial PRIMARY KEY, code text, name text, formulatype text, formulaparameter text, widthfactor double precision NOT NULL DEFAULT 1, modul integer NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ts_departmentformula (departmentformulaid serial PRIMARY KEY, departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE, formulaconfigurationid integer NOT NULL REFERENCES ts_formulaconfiguration (formulaconfigurationid) ON DELETE CASCADE, web boolean NOT NULL DEFAULT false);
CREATE TABLE IF NOT EXISTS ts_productiondepartment (productiondepartmentid serial PRIMARY KEY, productionid integer NOT NULL REFERENCES ts_production (productionid) ON DELETE CASCADE, departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE, seasonid integer REFERENCES ts_season (seasonid), note text, note2 text);
-- issue 22 (performance budget: subscriptions and the activities they include)
CREATE TABLE IF NOT EXISTS ts_subscription (subscriptionid serial PRIMARY KEY, code text, places integer NOT NULL DEFAULT 0, avarageprice double precision NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS ts_activitysubscription (activitysubscriptionid serial PRIMARY KEY, activityid integer NOT NULL REFERENCES ts_activity (activityid) ON DELETE CASCADE, subscriptionid integer NOT NULL REFERENCES ts_subscription (subscriptionid) ON DELETE CASCADE);
-- issue 23 (person data export profiles: provider, provider, area and transfer settings as XML)
CREATE TABLE IF NOT EXISTS ts_exportprofile (exportprofileid serial PRIMARY KEY, name text NOT NULL, exportprovider text, exportprovidersettings text, exportareaprovidersettings text, transfersettings text);
-- issue 18 (attachments of CoreServicesAttachmentsModule: the parent's table and id, the file, its bytes and what the
-- viewers edit; the attachment records of copies are those of ts_resourceobject)
CREATE TABLE IF NOT EXISTS ts_attachment (attachmentid serial PRIMARY KEY, parenttable text NOT NULL, parentid integer NOT NULL,
    originalfilename text NOT NULL, data bytea NOT NULL, sort integer NOT NULL DEFAULT 0, ownerid integer REFERENCES ts_ownergroup (ownergroupid),
    publicpermission integer NOT NULL DEFAULT 0, attachmentcategoryid integer REFERENCES ts_personattachmentcategory (personattachmentcategoryid),
    specialusages integer);
CREATE OR REPLACE VIEW ts_resourceobjectattachment AS SELECT attachmentid AS resourceobjectattachmentid, parentid AS resourceobjectid,
    originalfilename AS path FROM ts_attachment WHERE parenttable = 'ts_resourceobject';
