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

-- issue 5
-- Duty rosters (002/004/012 Perso): contracts, departments, shift types, roster entries, roster periods and release.

ALTER TABLE ts_user ADD COLUMN personid integer;

CREATE TABLE ts_activity (
    activityid serial PRIMARY KEY,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    activitytypeid integer NOT NULL DEFAULT 0,
    stageid integer,
    productionid integer,
    activitystatustype integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_activitytype (
    activitytypeid serial PRIMARY KEY,
    name text,
    shortname text,
    activitytypecategory integer NOT NULL DEFAULT 0,
    ispublic boolean NOT NULL DEFAULT false,
    backcolorargb integer NOT NULL DEFAULT 0,
    forecolorargb integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_basiccast (
    basiccastid serial PRIMARY KEY,
    productionid integer NOT NULL DEFAULT 0,
    personid integer NOT NULL DEFAULT 0,
    seasonid integer
);

CREATE TABLE ts_cast (
    castid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    personid integer NOT NULL DEFAULT 0,
    contractid integer,
    iscanceled boolean NOT NULL DEFAULT false,
    description text
);

CREATE TABLE ts_production (
    productionid serial PRIMARY KEY,
    name text,
    code text,
    parentproductionid integer
);

CREATE TABLE ts_season (
    seasonid serial PRIMARY KEY,
    name text,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL
);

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

CREATE TABLE ts_workarea (
    workareaid serial PRIMARY KEY,
    departmentid integer NOT NULL DEFAULT 0,
    name text,
    shortname text,
    sort integer NOT NULL DEFAULT 0
);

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

CREATE TABLE ts_costunit (
    costunitid serial PRIMARY KEY,
    description text
);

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

CREATE TABLE ts_department (
    departmentid serial PRIMARY KEY,
    name text,
    dutyrosterheadername text,
    dutyrosterreleasemodelid integer,
    headofdepartmentid integer,
    monthcloseduntil timestamp NOT NULL,
    permissiondataentry integer NOT NULL DEFAULT 0,
    autoscheduletasks boolean NOT NULL DEFAULT false,
    modul integer NOT NULL DEFAULT 0,
    defaultshiftbeginperiods text,
    printpermission integer NOT NULL DEFAULT 0,
    seperateshiftnotes boolean NOT NULL DEFAULT false,
    cell integer NOT NULL DEFAULT 0
);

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

CREATE TABLE ts_timeaccount (
    timeaccountid serial PRIMARY KEY,
    name text,
    formula integer NOT NULL DEFAULT 0,
    isminute boolean NOT NULL DEFAULT false,
    isfreeday boolean NOT NULL DEFAULT false,
    settingsxml text
);

CREATE TABLE ts_contactcategory (
    contactcategoryid serial PRIMARY KEY,
    name text,
    personcategorytype integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_contract (
    contractid serial PRIMARY KEY,
    personid integer NOT NULL DEFAULT 0,
    contracttypeid integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp,
    dailyworkingminutes integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_contractdepartment (
    contractdepartmentid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    workareaid integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp,
    sortkey text,
    defaultworkareagroupid integer,
    cancurrentuserwriteowndata boolean NOT NULL DEFAULT false,
    cancurrentuserwriteownregulardata boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_contractproduction (
    contractproductionid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    productionid integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp
);

CREATE TABLE ts_contracttype (
    contracttypeid serial PRIMARY KEY,
    name text,
    contracttypescategory integer NOT NULL DEFAULT 0,
    persoparameterid integer NOT NULL DEFAULT 0,
    unpaidovertimeminutes integer NOT NULL DEFAULT 0,
    freeweekdays text
);

CREATE TABLE ts_persstatus (
    persstatusid serial PRIMARY KEY,
    personid integer NOT NULL DEFAULT 0,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    shifttypeid integer,
    iscanceled boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_person (
    personid serial PRIMARY KEY,
    firstname text,
    lastname text,
    email text,
    birthdate timestamp,
    contactcategoryid integer
);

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
          FROM ts_contractdepartment cd
          JOIN ts_workarea w ON w.workareaid = cd.workareaid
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
