-- Jalbeno database, PostgreSQL: the tables the program reads and writes.
-- One CREATE TABLE per table, each after the tables it references; then the data rows, the views and the function.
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

CREATE TABLE ts_user (
    id serial PRIMARY KEY,
    login text NOT NULL UNIQUE,
    fullusername text,
    active boolean NOT NULL DEFAULT true,
    primarygroupid integer,
    personid integer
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

CREATE TABLE ts_ownergroup (
    ownergroupid serial PRIMARY KEY,
    name text NOT NULL,
    modul bigint NOT NULL DEFAULT 0,
    sort integer NOT NULL DEFAULT 0,
    ispublic boolean NOT NULL DEFAULT false,
    vacantcastcalculationby integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_department (
    departmentid serial PRIMARY KEY,
    name text NOT NULL,
    ownergroupid integer,
    showemptypermanentposts boolean NOT NULL DEFAULT false,
    dutyrosterheadername text,
    dutyrosterreleasemodelid integer,
    headofdepartmentid integer,
    monthcloseduntil timestamp,
    permissiondataentry integer NOT NULL DEFAULT 0,
    autoscheduletasks boolean NOT NULL DEFAULT false,
    modul integer NOT NULL DEFAULT 0,
    defaultshiftbeginperiods text,
    printpermission integer NOT NULL DEFAULT 0,
    seperateshiftnotes boolean NOT NULL DEFAULT false,
    cell integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_contracttype (
    contracttypeid serial PRIMARY KEY,
    name text NOT NULL,
    dues double precision NOT NULL DEFAULT 0,
    withsalestax boolean NOT NULL DEFAULT false,
    canhavetravels boolean NOT NULL DEFAULT true,
    contracttypescategory integer NOT NULL DEFAULT 0,
    persoparameterid integer NOT NULL DEFAULT 0,
    unpaidovertimeminutes integer NOT NULL DEFAULT 0,
    freeweekdays text
);

CREATE TABLE ts_person (
    personid serial PRIMARY KEY,
    lastname text NOT NULL DEFAULT '',
    firstname text,
    matchcode text,
    iscompany boolean NOT NULL DEFAULT false,
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid),
    street text,
    postcode text,
    city text,
    phone text,
    email text,
    personnelno text,
    birthdate timestamp,
    contactcategoryid integer
);

CREATE TABLE ts_contract (
    contractid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    contracttypeid integer REFERENCES ts_contracttype (contracttypeid),
    departmentid integer REFERENCES ts_department (departmentid),
    startdate date NOT NULL,
    enddate date,
    contractapprovalstatusid integer,
    costcenterid integer,
    ownergroupid integer,
    agencypercent double precision NOT NULL DEFAULT 0,
    monthlyfee double precision NOT NULL DEFAULT 0,
    costunitid integer,
    externalcontractno text,
    notes text,
    dailyworkingminutes integer NOT NULL DEFAULT 0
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
    issolirehearsal boolean NOT NULL DEFAULT false,
    genreid integer,
    performancebackcolorargb integer NOT NULL DEFAULT 0,
    premieredate timestamp,
    premiereactivityshortname text,
    code text
);

CREATE TABLE ts_role (
    roleid serial PRIMARY KEY,
    productionid integer REFERENCES ts_production (productionid),
    name text NOT NULL DEFAULT '',
    roletypeid integer,
    shortname text,
    ownergroupid integer,
    isproductionteam boolean NOT NULL DEFAULT false,
    personcount integer NOT NULL DEFAULT 1,
    qualificationcategory integer
);

CREATE TABLE ts_activitytype (
    activitytypeid serial PRIMARY KEY,
    name text NOT NULL,
    basecategory integer NOT NULL DEFAULT 0,
    shortname text,
    isinternal boolean NOT NULL DEFAULT false,
    activitytypecategory integer NOT NULL DEFAULT 0,
    ispublic boolean NOT NULL DEFAULT false,
    backcolorargb integer NOT NULL DEFAULT 0,
    forecolorargb integer NOT NULL DEFAULT 0,
    isartistic boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_location (
    locationid serial PRIMARY KEY,
    name text NOT NULL,
    isemptystage boolean NOT NULL DEFAULT false,
    shortname text,
    sort integer NOT NULL DEFAULT 0,
    isaccommodation boolean NOT NULL DEFAULT false,
    isinactive boolean NOT NULL DEFAULT false,
    locationgroupid integer,
    backcolorargb integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_activity (
    activityid serial PRIMARY KEY,
    activitytypeid integer REFERENCES ts_activitytype (activitytypeid),
    productionid integer REFERENCES ts_production (productionid),
    seasonid integer REFERENCES ts_season (seasonid),
    locationid integer REFERENCES ts_location (locationid),
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid),
    starttime timestamp NOT NULL,
    endtime timestamp NOT NULL,
    title text,
    pricecategoryid integer,
    costunitid integer,
    iscanceled boolean NOT NULL DEFAULT false,
    startdate timestamp,
    enddate timestamp,
    stageid integer,
    activitystatustype integer NOT NULL DEFAULT 0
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
    canceled boolean NOT NULL DEFAULT false,
    contractid integer,
    caststatusid integer,
    perscontractdatestatusid integer,
    iscover boolean NOT NULL DEFAULT false,
    note text,
    iscanceled boolean NOT NULL DEFAULT false,
    description text,
    isreplacement boolean NOT NULL DEFAULT false,
    issecret boolean NOT NULL DEFAULT false,
    islocked boolean NOT NULL DEFAULT false,
    creditablevalue double precision,
    startoffsetminutes integer NOT NULL DEFAULT 0,
    endoffsetminutes integer NOT NULL DEFAULT 0,
    castbackcolorargb integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_basiccast (
    basiccastid serial PRIMARY KEY,
    productionid integer REFERENCES ts_production (productionid),
    seasonid integer REFERENCES ts_season (seasonid),
    roleid integer NOT NULL DEFAULT 0 REFERENCES ts_role (roleid),
    personid integer NOT NULL REFERENCES ts_person (personid),
    groupposition integer NOT NULL DEFAULT 0,
    ownergroupid integer REFERENCES ts_ownergroup (ownergroupid),
    contractid integer,
    note text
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
    settings text,
    note text,
    planart integer NOT NULL DEFAULT 0,
    ownergroupid integer,
    columns text
);

CREATE TABLE ts_absence (
    absenceid serial PRIMARY KEY,
    personid integer NOT NULL REFERENCES ts_person (personid) ON DELETE CASCADE,
    absencedate date NOT NULL,
    kind text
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
    enddate timestamp,
    shifttypeid integer,
    iscanceled boolean NOT NULL DEFAULT false,
    summary text
);

CREATE TABLE qualification (
    qualificationid serial PRIMARY KEY,
    name text NOT NULL,
    module bigint NOT NULL DEFAULT 0
);

CREATE TABLE ts_genre (
    genreid serial PRIMARY KEY,
    name text,
    sort integer NOT NULL DEFAULT 0,
    backcolorargb integer NOT NULL DEFAULT 0,
    forecolorargb integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_pricecategory (
    pricecategoryid serial PRIMARY KEY,
    shortname text,
    averagepricefull double precision NOT NULL DEFAULT 0,
    averagepriceempty double precision NOT NULL DEFAULT 0,
    incomemax double precision
);

CREATE TABLE ts_costunit (
    costunitid serial PRIMARY KEY,
    number text,
    description text,
    name text,
    productionid integer,
    bookablefrom timestamp NOT NULL DEFAULT '1900-01-01',
    bookableto timestamp NOT NULL DEFAULT '9999-12-31'
);

CREATE TABLE ts_activitybreak (
    activitybreakid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    start timestamp,
    duration integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_activitydetails (
    activitydetailsid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    pricecategoryid integer,
    visitorsquota integer,
    actualvisitors integer,
    numberofseats integer,
    incomebestcase double precision,
    incomeworstcase double precision,
    incomeactual double precision,
    incomeactualistemporary boolean NOT NULL DEFAULT false,
    incomemax double precision,
    budgetnote text
);

CREATE TABLE ts_productioncosttype (
    productioncosttypeid serial PRIMARY KEY,
    name text,
    costorincome integer NOT NULL DEFAULT 0,
    properformance integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_activitycosts (
    activitycostsid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    productioncosttypeid integer NOT NULL DEFAULT 0,
    plannedvalue double precision NOT NULL DEFAULT 0,
    actualvalue double precision
);

CREATE TABLE ts_productioncosts (
    productioncostsid serial PRIMARY KEY,
    productionid integer NOT NULL DEFAULT 0,
    productioncosttypeid integer,
    calculationdate timestamp,
    projectedcosts double precision NOT NULL DEFAULT 0
);

CREATE TABLE ts_calendar (
    calendarid serial PRIMARY KEY,
    day timestamp,
    capacityoffset double precision NOT NULL DEFAULT 0
);

CREATE TABLE ts_roletype (
    roletypeid serial PRIMARY KEY,
    name text,
    maintypecategoryarea integer NOT NULL DEFAULT 0,
    departmentid integer,
    workareaids text
);

CREATE TABLE ts_holiday (
    holidayid serial PRIMARY KEY,
    date timestamp,
    name text
);

CREATE TABLE ts_taxes (
    taxid serial PRIMARY KEY,
    salestaxtype integer NOT NULL DEFAULT 0,
    salestaxvalue double precision NOT NULL DEFAULT 0,
    validfrom timestamp,
    validto timestamp
);

CREATE TABLE ts_activitypersoncapacity (
    activitypersoncapacityid serial PRIMARY KEY,
    activityid integer NOT NULL DEFAULT 0,
    capacityoffset double precision NOT NULL DEFAULT 0
);

CREATE TABLE ts_costcenter (
    costcenterid serial PRIMARY KEY,
    number text,
    name text,
    personinchargeid integer
);

CREATE TABLE ts_contractapprovalstatus (
    contractapprovalstatusid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_perscontractdatestatus (
    perscontractdatestatusid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_contractengagement (
    engagementid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    roleid integer,
    paytype integer NOT NULL DEFAULT 0,
    performancefee double precision NOT NULL DEFAULT 0,
    rehearsalfee double precision NOT NULL DEFAULT 0,
    flatfee double precision NOT NULL DEFAULT 0,
    flatfeedate timestamp,
    productionid integer,
    costunitid integer,
    startdate timestamp NOT NULL DEFAULT '1900-01-01',
    enddate timestamp NOT NULL DEFAULT '1900-01-01'
);

CREATE TABLE ts_timeaccount (
    timeaccountid serial PRIMARY KEY,
    name text,
    formula integer NOT NULL DEFAULT 0,
    maturitycosttype integer NOT NULL DEFAULT 0,
    isminute boolean NOT NULL DEFAULT false,
    isfreeday boolean NOT NULL DEFAULT false,
    settingsxml text
);

CREATE TABLE ts_caststatus (
    caststatusid serial PRIMARY KEY,
    name text,
    nameshort text,
    defaultsecretstate boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_role_season (
    rolesesonid serial PRIMARY KEY,
    roleid integer NOT NULL DEFAULT 0,
    seasonid integer NOT NULL DEFAULT 0,
    rolenotneeded boolean NOT NULL DEFAULT false,
    performancefee double precision NOT NULL DEFAULT 0,
    rehearsalfee double precision NOT NULL DEFAULT 0,
    paytype integer NOT NULL DEFAULT 0,
    agencypercent double precision NOT NULL DEFAULT 0,
    duespercent double precision NOT NULL DEFAULT 0
);

CREATE TABLE ts_usergroup (
    usergroupid serial PRIMARY KEY,
    userid integer NOT NULL DEFAULT 0,
    ownergroupid integer NOT NULL DEFAULT 0,
    permissionarea integer NOT NULL DEFAULT 0,
    haswriteright boolean NOT NULL DEFAULT false,
    optionsflag integer NOT NULL DEFAULT 0,
    hasdeleteright boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_personattachmentcategory (
    personattachmentcategoryid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_workversion (
    workversionid serial PRIMARY KEY,
    name text,
    additionalmaterial text,
    royaltychoreographypercentage double precision,
    royaltymusicpercentage double precision
);

CREATE TABLE ts_noteresourcetype (
    noteresourcetypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_resourceobjectcondition (
    resourceobjectconditionid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_scoretype (
    scoretypeid serial PRIMARY KEY,
    name text NOT NULL,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_scoretyperesourcetype (
    scoretyperesourcetypeid serial PRIMARY KEY,
    scoretypeid integer NOT NULL REFERENCES ts_scoretype (scoretypeid) ON DELETE CASCADE,
    noteresourcetypeid integer NOT NULL REFERENCES ts_noteresourcetype (noteresourcetypeid),
    isoptional boolean NOT NULL DEFAULT false,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_resourcecontainer (
    resourcecontainerid serial PRIMARY KEY,
    workversionid integer REFERENCES ts_workversion (workversionid),
    code text,
    islocked boolean NOT NULL DEFAULT false,
    locationid integer REFERENCES ts_location (locationid),
    name text,
    roleid integer REFERENCES ts_role (roleid)
);

CREATE TABLE ts_template (
    templateid serial PRIMARY KEY,
    name text,
    report integer NOT NULL DEFAULT 0,
    filename text,
    reporttype integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_resourcetype (
    resourcetypeid serial PRIMARY KEY,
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
    noteresourcetypeid integer REFERENCES ts_noteresourcetype (noteresourcetypeid),
    resourcecontainerid integer REFERENCES ts_resourcecontainer (resourcecontainerid),
    publisherid integer REFERENCES ts_person (personid) ON DELETE SET NULL,
    resourcetypeid integer REFERENCES ts_resourcetype (resourcetypeid),
    rentalfee numeric(12, 2)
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
    conditionid integer REFERENCES ts_resourceobjectcondition (resourceobjectconditionid),
    personid integer
);

CREATE TABLE ts_resourceobjectborrow (
    resourceobjectborrowid serial PRIMARY KEY,
    resourceobjectid integer REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    personid integer REFERENCES ts_person (personid) ON DELETE SET NULL,
    startdate timestamp,
    enddate timestamp,
    note text,
    borrowsetid integer NOT NULL DEFAULT 0,
    resourceobjectname text,
    quantity numeric NOT NULL DEFAULT 0,
    rentalfee numeric NOT NULL DEFAULT 0,
    cleaningcost numeric NOT NULL DEFAULT 0
);

CREATE TABLE ts_resourcefieldtype (
    resourcefieldtypeid serial PRIMARY KEY,
    name text NOT NULL
);

CREATE TABLE ts_resourcefielddata (
    resourcefielddataid serial PRIMARY KEY,
    resourceid integer NOT NULL REFERENCES ts_resource (resourceid) ON DELETE CASCADE,
    resourcefieldtypeid integer NOT NULL REFERENCES ts_resourcefieldtype (resourcefieldtypeid),
    datavalue text
);

CREATE TABLE ts_resourcecontainerpart (
    resourcecontainerpartid serial PRIMARY KEY,
    resourceid integer NOT NULL REFERENCES ts_resource (resourceid) ON DELETE CASCADE,
    resourcecontainerid integer NOT NULL REFERENCES ts_resourcecontainer (resourcecontainerid) ON DELETE CASCADE
);

CREATE TABLE ts_resourceobjectpersons (
    resourceobjectpersonsid serial PRIMARY KEY,
    resourceobjectid integer NOT NULL REFERENCES ts_resourceobject (resourceobjectid) ON DELETE CASCADE,
    costumedesignid integer REFERENCES ts_resourcecontainer (resourcecontainerid),
    personid integer REFERENCES ts_person (personid) ON DELETE SET NULL,
    note text
);

CREATE TABLE ts_contractdetail (
    contractid integer PRIMARY KEY,
    journeyisorganizedbyus boolean,
    accommodationisorganizedbyus boolean
);

CREATE TABLE ts_locationgroup (
    locationgroupid serial PRIMARY KEY,
    name text,
    shortname text,
    sort integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_travelsteptype (
    steptypeid serial PRIMARY KEY,
    name text,
    isovernightstay boolean NOT NULL DEFAULT false,
    isjourney boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_travel (
    travelid serial PRIMARY KEY,
    personid integer NOT NULL DEFAULT 0,
    contractid integer,
    ownergroupid integer,
    costunitid integer,
    description text
);

CREATE TABLE ts_travelstep (
    travelstepid serial PRIMARY KEY,
    travelid integer NOT NULL DEFAULT 0,
    steptypeid integer,
    sort integer NOT NULL DEFAULT 0,
    payedbytravler boolean,
    costs numeric NOT NULL DEFAULT 0,
    dailycosts numeric NOT NULL DEFAULT 0,
    bookingstatus integer NOT NULL DEFAULT 0,
    startdate timestamp NOT NULL DEFAULT '1900-01-01',
    enddate timestamp,
    notes text,
    apartmentid integer,
    invoiceid integer,
    parentstepid integer,
    islocked boolean NOT NULL DEFAULT false,
    differentinvoicerecipientid integer,
    organisation text,
    fromlocation text,
    destination text
);

CREATE TABLE ts_invoice (
    invoiceid serial PRIMARY KEY,
    invoicenumber integer NOT NULL DEFAULT 0,
    invoicedate timestamp NOT NULL DEFAULT '1900-01-01',
    recipientid integer,
    ownergroupid integer,
    note text,
    status integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_invoiceposition (
    invoicepositionid serial PRIMARY KEY,
    invoiceid integer NOT NULL DEFAULT 0,
    position integer NOT NULL DEFAULT 0,
    quantity numeric NOT NULL DEFAULT 0,
    netprice numeric NOT NULL DEFAULT 0,
    tax numeric NOT NULL DEFAULT 0,
    description text,
    costunitid integer,
    performancedate timestamp
);

CREATE TABLE ts_resourceobjectborrowset (
    borrowsetid serial PRIMARY KEY,
    personid integer,
    productionid integer,
    ownergroupid integer,
    invoiceid integer,
    startdate timestamp NOT NULL DEFAULT '1900-01-01',
    lumpsum numeric,
    note text
);

CREATE TABLE ts_cleaningtype (
    cleaningtypeid serial PRIMARY KEY,
    name text,
    groupingmark text
);

CREATE TABLE ts_cleaningcost (
    cleaningcostid serial PRIMARY KEY,
    name text,
    code text,
    netprice numeric NOT NULL DEFAULT 0,
    cleaningtypeid integer NOT NULL DEFAULT 0,
    validfrom timestamp NOT NULL DEFAULT '1900-01-01',
    validto timestamp NOT NULL DEFAULT '1900-01-01'
);

CREATE TABLE ts_cleaning (
    cleaningid serial PRIMARY KEY,
    locationid integer NOT NULL DEFAULT 0,
    cleaningcostid integer,
    cleaningdate timestamp NOT NULL DEFAULT '1900-01-01',
    quantity numeric NOT NULL DEFAULT 0,
    notes text
);

CREATE TABLE ts_travelstepstemplate (
    travelstepstemplateid serial PRIMARY KEY,
    name text
);

CREATE TABLE ts_travelstepstemplatestep (
    travelsteptemplatestepid serial PRIMARY KEY,
    travelstepstemplateid integer NOT NULL DEFAULT 0,
    parenttravelsteptemplatestepid integer,
    sort integer NOT NULL DEFAULT 0,
    steptypeid integer,
    payedbytravler boolean,
    organisation text,
    fromlocation text,
    destination text,
    notes text,
    duration integer NOT NULL DEFAULT 0
);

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
    paymentstatustypeid integer REFERENCES ts_orderpaymentstatustype (orderpaymentstatustypeid),
    costcenterid integer
);

CREATE TABLE workarea (
    workareaid serial PRIMARY KEY,
    departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE,
    name text,
    sort integer NOT NULL DEFAULT 0,
    shortname text,
    qualificationcategory integer
);

CREATE TABLE contractdepartment (
    contractdepartmentid serial PRIMARY KEY,
    contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE,
    workareaid integer NOT NULL REFERENCES workarea (workareaid) ON DELETE CASCADE,
    startdate timestamp NOT NULL,
    enddate timestamp NOT NULL,
    sort integer NOT NULL DEFAULT 0,
    sortkey text,
    defaultworkareagroupid integer,
    cancurrentuserwriteowndata boolean NOT NULL DEFAULT false,
    cancurrentuserwriteownregulardata boolean NOT NULL DEFAULT false
);

CREATE TABLE castcredittypes (
    castcredittypeid serial PRIMARY KEY,
    name text
);

CREATE TABLE castcredits (
    castcreditid serial PRIMARY KEY,
    contractid integer NOT NULL REFERENCES ts_contract (contractid) ON DELETE CASCADE,
    castcredittypeid integer,
    acquiredondate timestamp NOT NULL,
    servicecastid integer,
    replacementcastid integer,
    note text,
    isredeemed boolean NOT NULL DEFAULT false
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
    enddate timestamp NOT NULL,
    roleid integer,
    personcount integer NOT NULL DEFAULT 0,
    roletypeid integer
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
    forecolorargb integer NOT NULL DEFAULT 0,
    availablestatus integer NOT NULL DEFAULT 0,
    iscollectivestatus boolean NOT NULL DEFAULT false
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

CREATE TABLE ts_contactcategory (
    contactcategoryid serial PRIMARY KEY,
    name text,
    personcategorytype integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_contractproduction (
    contractproductionid serial PRIMARY KEY,
    contractid integer NOT NULL DEFAULT 0,
    productionid integer NOT NULL DEFAULT 0,
    startdate timestamp,
    enddate timestamp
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

CREATE TABLE ts_repertoirecategory (
    repertoirecategoryid serial PRIMARY KEY,
    name text,
    showinmodul bigint NOT NULL DEFAULT 0,
    understudyposition integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_formulaconfiguration (
    formulaconfigurationid serial PRIMARY KEY,
    code text,
    name text,
    formulatype text,
    formulaparameter text,
    widthfactor double precision NOT NULL DEFAULT 1,
    modul integer NOT NULL DEFAULT 0
);

CREATE TABLE ts_departmentformula (
    departmentformulaid serial PRIMARY KEY,
    departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE,
    formulaconfigurationid integer NOT NULL REFERENCES ts_formulaconfiguration (formulaconfigurationid) ON DELETE CASCADE,
    web boolean NOT NULL DEFAULT false
);

CREATE TABLE ts_productiondepartment (
    productiondepartmentid serial PRIMARY KEY,
    productionid integer NOT NULL REFERENCES ts_production (productionid) ON DELETE CASCADE,
    departmentid integer NOT NULL REFERENCES ts_department (departmentid) ON DELETE CASCADE,
    seasonid integer REFERENCES ts_season (seasonid),
    note text,
    note2 text
);

CREATE TABLE ts_subscription (
    subscriptionid serial PRIMARY KEY,
    code text,
    places integer NOT NULL DEFAULT 0,
    avarageprice double precision NOT NULL DEFAULT 0
);

CREATE TABLE ts_activitysubscription (
    activitysubscriptionid serial PRIMARY KEY,
    activityid integer NOT NULL REFERENCES ts_activity (activityid) ON DELETE CASCADE,
    subscriptionid integer NOT NULL REFERENCES ts_subscription (subscriptionid) ON DELETE CASCADE
);

CREATE TABLE ts_exportprofile (
    exportprofileid serial PRIMARY KEY,
    name text NOT NULL,
    exportprovider text,
    exportprovidersettings text,
    exportareaprovidersettings text,
    transfersettings text
);

CREATE TABLE ts_attachment (
    attachmentid serial PRIMARY KEY,
    parenttable text NOT NULL,
    parentid integer NOT NULL,
    originalfilename text NOT NULL,
    data bytea NOT NULL,
    sort integer NOT NULL DEFAULT 0,
    ownerid integer REFERENCES ts_ownergroup (ownergroupid),
    publicpermission integer NOT NULL DEFAULT 0,
    attachmentcategoryid integer REFERENCES ts_personattachmentcategory (personattachmentcategoryid),
    specialusages integer
);

INSERT INTO ts_dataversion (version) VALUES (400);

INSERT INTO ts_setting (section, key, value) VALUES ('DBSetting', 'MainTitel', NULL), ('DBSetting', 'MainBackColorARGB', '0');

-- role 0 is "no role"
INSERT INTO ts_role (roleid, name) VALUES (0, '');

-- the empty stage new activities start on
INSERT INTO ts_location (name, isemptystage) VALUES ('-', true);

CREATE VIEW persons AS SELECT * FROM ts_person;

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

CREATE OR REPLACE VIEW ts_resourceobjectattachment AS SELECT attachmentid AS resourceobjectattachmentid, parentid AS resourceobjectid,
    originalfilename AS path FROM ts_attachment WHERE parenttable = 'ts_resourceobject';
