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

-- issue 6
CREATE TABLE persons (
    personid serial PRIMARY KEY,
    name text NOT NULL,
    firstname text,
    street text,
    postcode text,
    city text,
    phone text,
    email text
);

CREATE TABLE personadditionaldatatype (
    personadditionaldatatypeid serial PRIMARY KEY,
    name text NOT NULL,
    typ integer NOT NULL DEFAULT 0,
    note text,
    isinactive boolean NOT NULL DEFAULT false
);

CREATE TABLE personadditionaldata (
    personadditionaldataid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES persons (personid) ON DELETE CASCADE,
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
    personid integer NOT NULL REFERENCES persons (personid) ON DELETE CASCADE,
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
CREATE TABLE ownergroup (ownergroupid serial PRIMARY KEY, name text, modul bigint NOT NULL DEFAULT 0);
CREATE TABLE department (departmentid serial PRIMARY KEY, name text NOT NULL, ownergroupid integer NOT NULL, showemptypermanentposts boolean NOT NULL DEFAULT false);
CREATE TABLE workarea (workareaid serial PRIMARY KEY, departmentid integer NOT NULL REFERENCES department (departmentid) ON DELETE CASCADE, name text, sort integer NOT NULL DEFAULT 0);
CREATE TABLE contracttype (contracttypeid serial PRIMARY KEY, name text);
CREATE TABLE contract (contractid serial PRIMARY KEY, personid integer NOT NULL REFERENCES persons (personid) ON DELETE CASCADE, contracttypeid integer,
    startdate timestamp NOT NULL, enddate timestamp NOT NULL);
CREATE TABLE contractdepartment (contractdepartmentid serial PRIMARY KEY, contractid integer NOT NULL REFERENCES contract (contractid) ON DELETE CASCADE,
    workareaid integer NOT NULL, startdate timestamp NOT NULL, enddate timestamp NOT NULL, sort integer NOT NULL DEFAULT 0);
CREATE TABLE production (productionid serial PRIMARY KEY, title text);
CREATE TABLE season (seasonid serial PRIMARY KEY, name text, startdate timestamp NOT NULL, enddate timestamp NOT NULL);
CREATE TABLE activitytype (activitytypeid serial PRIMARY KEY, name text, shortname text, shortprintname text);
CREATE TABLE activity (activityid serial PRIMARY KEY, productionid integer, activitytypeid integer NOT NULL, start timestamp NOT NULL, endtime timestamp NOT NULL,
    title text, iscanceled boolean NOT NULL DEFAULT false);
CREATE TABLE role (roleid serial PRIMARY KEY, productionid integer NOT NULL, name text);
CREATE TABLE activitycast (castid serial PRIMARY KEY, activityid integer NOT NULL REFERENCES activity (activityid) ON DELETE CASCADE, personid integer NOT NULL,
    contractid integer, roleid integer, iscover boolean NOT NULL DEFAULT false, iscanceled boolean NOT NULL DEFAULT false, castorderindex integer NOT NULL DEFAULT 0, note text);
CREATE TABLE basiccast (basiccastid serial PRIMARY KEY, roleid integer NOT NULL, personid integer NOT NULL, understudyposition integer NOT NULL DEFAULT 1);
CREATE TABLE castcredittypes (castcredittypeid serial PRIMARY KEY, name text);
CREATE TABLE castcredits (castcreditid serial PRIMARY KEY, contractid integer NOT NULL, castcredittypeid integer, acquiredondate timestamp NOT NULL,
    servicecastid integer, replacementcastid integer, note text, isredeemed boolean NOT NULL DEFAULT false);
CREATE TABLE instrument (instrumentid serial PRIMARY KEY, personid integer, name text, identificationcode text, note text);
