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

CREATE TABLE ts_planlayout (
    planlayoutid serial PRIMARY KEY,
    name text,
    note text,
    planart integer NOT NULL,
    ownergroupid integer,
    columns text,
    settings text
);

CREATE TABLE ts_ownergroup (
    ownergroupid serial PRIMARY KEY,
    name text,
    ispublic boolean NOT NULL DEFAULT false
);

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
