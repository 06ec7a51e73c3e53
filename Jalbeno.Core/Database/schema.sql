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

ALTER TABLE ts_planlayout ADD COLUMN note text, ADD COLUMN planart integer NOT NULL DEFAULT 0, ADD COLUMN ownergroupid integer,
    ADD COLUMN columns text;

ALTER TABLE ts_ownergroup ADD COLUMN ispublic boolean NOT NULL DEFAULT false;

CREATE TABLE ts_usergroup (
    usergroupid serial PRIMARY KEY,
    userid integer NOT NULL REFERENCES ts_user (id) ON DELETE CASCADE,
    ownergroupid integer NOT NULL REFERENCES ts_ownergroup (ownergroupid),
    permissionarea integer NOT NULL,
    haswriteright boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_personadditionaldatatype (
    personadditionaldatatypeid serial PRIMARY KEY,
    name text
);
