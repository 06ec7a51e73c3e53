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

-- issue 11
ALTER TABLE ts_user ADD COLUMN primarygroupid integer;
ALTER TABLE ts_ownergroup ADD COLUMN modul bigint NOT NULL DEFAULT 0;
ALTER TABLE ts_person ADD COLUMN mail text;
ALTER TABLE ts_contracttype ADD COLUMN canhavetravels boolean NOT NULL DEFAULT true;
ALTER TABLE ts_contract ADD COLUMN costunitid integer, ADD COLUMN externalcontractno text, ADD COLUMN notes text;
ALTER TABLE ts_production ADD COLUMN performancebackcolorargb integer NOT NULL DEFAULT 0, ADD COLUMN premieredate timestamp, ADD COLUMN premiereactivityshortname text;
ALTER TABLE ts_location ADD COLUMN shortname text, ADD COLUMN sort integer NOT NULL DEFAULT 0, ADD COLUMN isaccommodation boolean NOT NULL DEFAULT false,
    ADD COLUMN isinactive boolean NOT NULL DEFAULT false, ADD COLUMN locationgroupid integer, ADD COLUMN backcolorargb integer NOT NULL DEFAULT 0;

CREATE TABLE ts_usergroup (usergroupid serial PRIMARY KEY, userid integer NOT NULL, ownergroupid integer NOT NULL, permissionarea integer NOT NULL, haswritepermission integer NOT NULL);
CREATE TABLE ts_costunit (costunitid serial PRIMARY KEY, name text, productionid integer, bookablefrom timestamp NOT NULL DEFAULT '1900-01-01', bookableto timestamp NOT NULL DEFAULT '9999-12-31');
CREATE TABLE ts_contractdetail (contractid integer PRIMARY KEY, journeyisorganizedbyus boolean, accommodationisorganizedbyus boolean);
CREATE TABLE ts_contractengagement (engagementid serial PRIMARY KEY, contractid integer NOT NULL, productionid integer, costunitid integer, startdate timestamp NOT NULL, enddate timestamp NOT NULL);
CREATE TABLE ts_taxes (taxid serial PRIMARY KEY, salestaxtype integer NOT NULL, salestaxvalue double precision NOT NULL, validfrom timestamp NOT NULL, validto timestamp NOT NULL);
CREATE TABLE ts_template (templateid serial PRIMARY KEY, name text, reporttype integer NOT NULL DEFAULT 0, report integer NOT NULL DEFAULT 0, filename text);
CREATE TABLE ts_locationgroup (locationgroupid serial PRIMARY KEY, name text, shortname text, sort integer NOT NULL DEFAULT 0);
CREATE TABLE ts_holiday (holidayid serial PRIMARY KEY, date timestamp NOT NULL, name text);
CREATE TABLE ts_travelsteptype (steptypeid serial PRIMARY KEY, name text, isovernightstay boolean NOT NULL DEFAULT false, isjourney boolean NOT NULL DEFAULT false);
CREATE TABLE ts_travel (travelid serial PRIMARY KEY, personid integer NOT NULL, contractid integer, ownergroupid integer, costunitid integer, description text);
CREATE TABLE ts_travelstep (travelstepid serial PRIMARY KEY, travelid integer NOT NULL, steptypeid integer, sort integer NOT NULL DEFAULT 0, payedbytravler boolean,
    costs numeric NOT NULL DEFAULT 0, dailycosts numeric NOT NULL DEFAULT 0, bookingstatus integer NOT NULL DEFAULT 0, startdate timestamp NOT NULL, enddate timestamp,
    notes text, apartmentid integer, invoiceid integer, parentstepid integer, islocked boolean NOT NULL DEFAULT false, differentinvoicerecipientid integer,
    organisation text, fromlocation text, destination text);
CREATE TABLE ts_invoice (invoiceid serial PRIMARY KEY, invoicenumber integer NOT NULL, invoicedate timestamp NOT NULL, recipientid integer, ownergroupid integer, note text,
    status integer NOT NULL DEFAULT 0);
CREATE TABLE ts_invoiceposition (invoicepositionid serial PRIMARY KEY, invoiceid integer NOT NULL, position integer NOT NULL, quantity numeric NOT NULL DEFAULT 0,
    netprice numeric NOT NULL DEFAULT 0, tax numeric NOT NULL DEFAULT 0, description text, costunitid integer, performancedate timestamp);
CREATE TABLE ts_resourceobjectborrowset (borrowsetid serial PRIMARY KEY, personid integer, productionid integer, ownergroupid integer, invoiceid integer,
    startdate timestamp NOT NULL, lumpsum numeric, note text);
CREATE TABLE ts_resourceobjectborrow (borrowid serial PRIMARY KEY, borrowsetid integer NOT NULL, resourceobjectname text, note text, startdate timestamp NOT NULL,
    enddate timestamp, quantity numeric NOT NULL DEFAULT 0, rentalfee numeric NOT NULL DEFAULT 0, cleaningcost numeric NOT NULL DEFAULT 0);
CREATE TABLE ts_cleaningtype (cleaningtypeid serial PRIMARY KEY, name text, groupingmark text);
CREATE TABLE ts_cleaningcost (cleaningcostid serial PRIMARY KEY, name text, code text, netprice numeric NOT NULL DEFAULT 0, cleaningtypeid integer NOT NULL,
    validfrom timestamp NOT NULL, validto timestamp NOT NULL);
CREATE TABLE ts_cleaning (cleaningid serial PRIMARY KEY, locationid integer NOT NULL, cleaningcostid integer, cleaningdate timestamp NOT NULL, quantity numeric NOT NULL DEFAULT 0, notes text);
CREATE TABLE ts_travelstepstemplate (travelstepstemplateid serial PRIMARY KEY, name text);
CREATE TABLE ts_travelstepstemplatestep (travelsteptemplatestepid serial PRIMARY KEY, travelstepstemplateid integer NOT NULL, parenttravelsteptemplatestepid integer,
    sort integer NOT NULL DEFAULT 0, steptypeid integer, payedbytravler boolean, organisation text, fromlocation text, destination text, notes text, duration integer NOT NULL DEFAULT 0);
