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

-- issue 10
CREATE TABLE ts_ownergroup (
    ownergroupid serial PRIMARY KEY,
    name text NOT NULL,
    modul bigint NOT NULL DEFAULT 0,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_permission (
    permissionid serial PRIMARY KEY,
    userid integer NOT NULL REFERENCES ts_user (id) ON DELETE CASCADE,
    ownergroupid integer NOT NULL REFERENCES ts_ownergroup (ownergroupid) ON DELETE CASCADE,
    permissionarea integer NOT NULL,
    writeright boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_person (
    personid serial PRIMARY KEY,
    keyname text,
    email text,
    besitzergruppeid integer REFERENCES ts_ownergroup (ownergroupid)
);

CREATE TABLE ts_personattachmentcategory (
    personattachmentcategoryid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_location (
    locationid serial PRIMARY KEY,
    shortname text
);

CREATE TABLE ts_workversion (
    workversionid serial PRIMARY KEY,
    name text,
    additionalmaterial text
);

CREATE TABLE ts_noteresourcetype (
    noteresourcetypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_resource (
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

CREATE TABLE ts_resourceobjectcondition (
    resourceobjectconditionid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_resourceobject (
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

CREATE TABLE ts_resourceobjectborrow (
    resourceobjectborrowid serial PRIMARY KEY,
    resourceobjectid integer NOT NULL REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    personid integer REFERENCES ts_person (personid),
    startdate timestamp,
    enddate timestamp,
    note text
);

CREATE TABLE ts_resourceobjectattachment (
    resourceobjectattachmentid serial PRIMARY KEY,
    resourceobjectid integer NOT NULL REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    path text
);
