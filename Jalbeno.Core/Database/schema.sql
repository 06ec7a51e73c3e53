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
-- the address of a person
ALTER TABLE ts_person
    ADD COLUMN street text,
    ADD COLUMN postcode text,
    ADD COLUMN city text,
    ADD COLUMN phone text,
    ADD COLUMN email text;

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

-- issue 7
ALTER TABLE ts_ownergroup ADD COLUMN modul bigint NOT NULL DEFAULT 0;
ALTER TABLE ts_department ADD COLUMN ownergroupid integer REFERENCES ts_ownergroup (ownergroupid), ADD COLUMN showemptypermanentposts boolean NOT NULL DEFAULT false;
ALTER TABLE ts_activitytype ADD COLUMN shortname text, ADD COLUMN shortprintname text;
ALTER TABLE ts_activity ADD COLUMN title text, ADD COLUMN iscanceled boolean NOT NULL DEFAULT false;
ALTER TABLE ts_cast ADD COLUMN contractid integer, ADD COLUMN iscover boolean NOT NULL DEFAULT false, ADD COLUMN note text;
CREATE TABLE workarea (workareaid serial PRIMARY KEY, departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE, name text, sort integer NOT NULL DEFAULT 0);
CREATE TABLE contractdepartment (contractdepartmentid serial PRIMARY KEY, contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE,
    workareaid integer NOT NULL REFERENCES workarea (workareaid) ON DELETE CASCADE, startdate timestamp NOT NULL, enddate timestamp NOT NULL, sort integer NOT NULL DEFAULT 0);
CREATE TABLE castcredittypes (castcredittypeid serial PRIMARY KEY, name text);
CREATE TABLE castcredits (castcreditid serial PRIMARY KEY, contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE, castcredittypeid integer,
    acquiredondate timestamp NOT NULL, servicecastid integer, replacementcastid integer, note text, isredeemed boolean NOT NULL DEFAULT false);
CREATE TABLE instrument (instrumentid serial PRIMARY KEY, personid integer REFERENCES ts_person (personid) ON DELETE CASCADE, name text, identificationcode text, note text);
