-- The main database (zalveNixWebServerDB). The OleDb stand-in creates zalveNixWebServerDB.db from this
-- file when it does not exist yet. Every table and column the program reads or writes, typed as the
-- program reads them (GetString -> text, GetInt32 -> integer). Columns get ' ' or 0 by default, so a
-- column that no insert fills still reads back. Identity columns of the original are autoincrement keys.
-- noteData keeps the column order that the row copy in FormCashManager (insert ... select) relies on.

create table zalveNixInformation (
	noteid text primary key,
	managerPassword text default ' ',
	userID integer default 0,
	autoCashNoteWithCharge text default ' ',
	setMoney1 integer default 0,
	setMoney2 integer default 0,
	setMoney3 integer default 0,
	setMoney4 integer default 0,
	accountNumber text default ' ',
	bankName text default ' ',
	businessCode text default ' ',
	c_address text default ' ',
	nuseryName text default ' ',
	nuseryOwner text default ' ',
	lineType integer default 0,
	budgetBaseMoney integer default 1,
	bankType text default ' ',
	batchDateReverse text default ' ',
	lastUsed text default ' ',
	cashNoteMonth text default ' ',
	closingDate text default '00000000',
	showPrintDate text default ' ',
	startFlag integer default 0,
	stamp1 text default ' ',
	stamp1Chk text default ' ',
	stamp2Chk text default ' ',
	stamp3Chk text default ' ',
	stamp4Chk text default ' ',
	stampTitle1 text default ' ',
	stampTitle2 text default ' ',
	stampTitle3 text default ' ',
	stampType integer default 0,
	stamp2 text default ' ',
	bankid text default ' ',
	bankidpass text default ' ',
	bankPassword text default ' ',
	bz_id text default ' ',
	bz_pw text default ' ',
	sn text default ' ',
	payBankGongjeBank text default ' ',
	payBankGongjeOwner text default ' ',
	payBankRetireMoneyBank text default ' ',
	jesudangChk text default '100000',
	payTitle1 text default ' ',
	payTitle2 text default ' ',
	payTitle3 text default ' ',
	payTitle4 text default ' ',
	payTitle5 text default ' ',
	payTitle6 text default ' ',
	OldMedicalAidlInsurance text default ' ',
	autoCashNoteWithPay text default ' ',
	baseToPay text default ' ',
	payInputBase integer default 0,
	payInputDetailCode1 integer default 0,
	payInputDetailCode2 integer default 0,
	payInputDetailCode3 integer default 0,
	stamp5Chk text default ' ',
	stamp3 text default ' ',
	stampWongamChk text default ' ',
	macAddress text default ' ',
	userSN text default ' ',
	fromMobile text default ' ',
	ownerPassword text default ' ',
	childAgeIndex integer default 1,
	prevMonthSumChk text default ' ',
	showUserMemo text default ' ',
	stamp6Chk text default ' ',
	showToDoList text default ' '
);

create table noteData (
	noteNo integer primary key autoincrement,
	noteDateYear text default ' ',
	noteDateMonth text default ' ',
	noteDateDay text default ' ',
	noteMemo text default ' ',
	sCode text default ' ',
	noteMoney integer default 0,
	minus text default ' ',
	dataType text default ' ',
	printDate text default ' ',
	noteType integer default 0,
	readyBudget text default ' ',
	dataStatus text default ' ',
	dataStatusText text default ' ',
	noteid text,
	proofno text default ' ',
	noteOrder integer default 0,
	year1 text default ' ',
	year2 text default ' ',
	year3 text default ' ',
	year4 text default ' ',
	year5 text default ' ',
	year6 text default ' ',
	year7 text default ' ',
	year8 text default ' ',
	year9 text default ' ',
	year10 text default ' ',
	year11 text default ' ',
	name1 text default ' ',
	name2 text default ' ',
	exeno text default ' ',
	budgetProof text default ' ',
	budgetMoney text default ' ',
	incomeMemo text default ' ',
	a_address text default ' ',
	a_name text default ' ',
	reportMemo text default ' '
);

create table codeTable (
	no integer primary key autoincrement,
	noteid text,
	ACode text default ' ',
	c_year text default ' ',
	SCode text,
	LCode text default ' ',
	MCode text,
	SCodeText text default ' ',
	type text default ' ',
	LCodeText text default ' ',
	MCodeText text default ' ',
	content text default ' '
);

create table searchCodeTable (
	code text default ' ',
	codeType text default ' ',
	searchData text default ' '
);

create table childTable (
	childNo integer primary key autoincrement,
	noteid text,
	chstatus text default ' ',
	classNo text default ' ',
	chcaregb text default ' ',
	chName text default ' ',
	chpincome integer default 0,
	chvisible text default ' ',
	chBirth text default ' ',
	chjumin text default ' ',
	chsidate text default ' ',
	chobschk text default ' ',
	chaddr text default ' ',
	chafter text default ' ',
	charea text default ' ',
	chcaregbd text default ' ',
	chcaretm text default ' ',
	chforeign text default ' ',
	chindate text default ' ',
	chobsgrd text default ' ',
	choutdate text default ' ',
	chpargb text default ' ',
	chpmail text default ' ',
	chpname text default ' ',
	chptel text default ' ',
	chtel text default ' ',
	chthree text default ' ',
	zipcode text default ' ',
	pClass text default ' ',
	chpjob text default ' ',
	chblood text default ' ',
	chhealth text default ' ',
	chmemo text default ' ',
	chmemo2 text default ' ',
	chpjumin text default ' ',
	chsex text default ' ',
	choutmemo text default ' '
);

create table classTable (
	classIndex integer primary key autoincrement,
	noteid text,
	classCode text default ' ',
	className text default ' '
);

create table chargeTable (
	chargeIndex integer primary key autoincrement,
	noteid text,
	chargeDateDay text default ' ',
	chargeDateDay2 text default ' ',
	chargeDateMonth text default ' ',
	chargeDateMonth2 text default ' ',
	chargeDateYear text default ' ',
	chargeDateYear2 text default ' ',
	chargeEtcMoney integer default 0,
	chargeEtcMoneyText text default ' ',
	chargeMoney integer default 0,
	chargeMoney2 integer default 0,
	chargeMoneyText text default ' ',
	chargeMoneyText2 text default ' ',
	chargeMonth text default ' ',
	childNo integer default 0,
	cashTableNoteNo integer default 0,
	cashTableNoteNo2 integer default 0,
	payClass text default ' ',
	chargeGubun integer default 0
);

create table chargeMemoTable (
	noteid text,
	childNo integer default 0,
	cMemo text default ' ',
	cMemoYear text default ' '
);

create table payTable (
	payIndex integer primary key autoincrement,
	noteid text,
	payNo integer default 0,
	cashTableNoteNo integer default 0,
	eClass integer default 0,
	eName integer default 0,
	minus1 integer default 0,
	minus2 integer default 0,
	minus3 integer default 0,
	minus4 integer default 0,
	pay integer default 0,
	payDate text default ' ',
	payPlus integer default 0,
	retireMoney integer default 0,
	paySign text default '미확인',
	minus5 integer default 0,
	minus6 integer default 0,
	minus7 integer default 0,
	plus2 integer default 0,
	plus3 integer default 0,
	plus4 integer default 0,
	plus5 integer default 0,
	plus6 integer default 0,
	c_minus1 integer default 0,
	c_minus2 integer default 0,
	c_minus3 integer default 0,
	c_minus4 integer default 0,
	cashNoteJesudang integer default 0,
	cashNoteJikchaek integer default 0,
	cashNoteRetireMoney integer default 0
);

create table employTable (
	eNo integer primary key autoincrement,
	noteid text,
	eName text default ' ',
	emoutdate text default ' ',
	empos text default ' ',
	emgb text default ' ',
	emsalary integer default 0,
	emstatus text default ' ',
	eClass integer default 0,
	emaddr text default ' ',
	embirgb text default ' ',
	embirth text default ' ',
	emcichk text default ' ',
	emClass text default ' ',
	emeichk text default ' ',
	emindate text default ' ',
	emjumin text default ' ',
	emlicense text default ' ',
	emporeign text default ' ',
	emrate integer default 0,
	emtel text default ' ',
	nhgrade integer default 0,
	npgrade integer default 0,
	zipcode text default ' ',
	bankaccount text default ' ',
	bankname text default ' ',
	emchild integer default 0,
	emfamily integer default 0,
	retireAccount text default ' ',
	retireBank text default ' ',
	eOrder integer default 0,
	representperson text default ' '
);

create table addGovTable (
	addGovIndex integer primary key autoincrement,
	noteid text,
	addDate text default ' ',
	addMoney integer default 0,
	addOrg text default ' ',
	addReason text default ' ',
	addText text default ' ',
	dataStatus text default ' ',
	dataStatusText text default ' ',
	noteNo integer default 0,
	sCode integer default 0
);

create table bankNoteTable (
	noteid text,
	bankDate text default ' ',
	bankMemo text default ' ',
	bankMoney integer default 0
);

create table bookGroup (
	gindex integer primary key autoincrement,
	noteid text,
	gname text default ' '
);

create table bookList (
	bno integer primary key autoincrement,
	noteid text,
	bookname text default ' ',
	buydate text default ' ',
	buymoney integer default 0,
	dataStatus text default ' ',
	dataStatusText text default ' ',
	gindex integer default 0,
	location text default ' ',
	printdate text default ' ',
	printwhere text default ' ',
	writer text default ' '
);

create table budgetAddIncomeTable (
	biindex integer primary key autoincrement,
	noteid text,
	budgetDate text default ' ',
	budgetStep integer default 0,
	budgetYear integer default 0,
	budget integer default 0,
	sCode text default ' ',
	budgetProof text default ' '
);

create table budgetAddOutputTable (
	biindex integer primary key autoincrement,
	noteid text,
	budgetDate text default ' ',
	budgetStep integer default 0,
	budgetYear integer default 0,
	budget integer default 0,
	sCode text default ' ',
	budgetProof text default ' '
);

create table budgetIncomeTable (
	biindex integer primary key autoincrement,
	noteid text,
	budget integer default 0,
	budgetYear integer default 0,
	sCode text default ' ',
	budgetProof text default ' ',
	budgetStep integer default 0
);

create table budgetOutputTable (
	biindex integer primary key autoincrement,
	noteid text,
	budget integer default 0,
	budgetYear integer default 0,
	sCode text default ' ',
	budgetProof text default ' ',
	budgetStep integer default 0
);

create table calendarNoteMemoTable (
	noteid text,
	memoData text default ' ',
	memoDate text default ' '
);

create table checkBatchPrintTable (
	addBudget text default 'N',
	baseBudget text default 'N',
	budgetAll text default 'N',
	budgetFirst text default 'N',
	butgatAll text default 'N',
	cashManager text default 'N',
	chargeManagerList text default 'N',
	chargeManagerMonth text default 'N',
	checkBatchOutputWithConsult text default 'N',
	codeAll text default 'N',
	codeList text default 'N',
	incomeReport text default 'N',
	outputReport text default 'N',
	payManager text default 'N',
	reportBudget text default 'N'
);

create table childAttendanceTable (
	noteid text
);

create table childAttendTable (
	noteid text
);

create table consumableTable (
	cNo integer primary key autoincrement,
	noteid text,
	camount integer default 0,
	clastdate text default ' ',
	cName text default ' '
);

create table fixtureGroup (
	gindex integer primary key autoincrement,
	noteid text,
	gname text default ' '
);

create table fixtureTable (
	fixtureIndex integer primary key autoincrement,
	noteid text,
	buyamount integer default 0,
	buydate text default ' ',
	buyfrom text default ' ',
	buymoney integer default 0,
	dataStatus text default ' ',
	dataStatusText text default ' ',
	fixturemodelno text default ' ',
	fixturename text default ' ',
	fixtureno text default ' ',
	gname text default ' ',
	manager text default ' ',
	nowamount integer default 0,
	repairdate text default ' ',
	usespot text default ' '
);

create table govMonth (
	gindex integer primary key autoincrement,
	noteid text,
	chargeDate text default ' ',
	chargeMoney integer default 0,
	childNo integer default 0,
	yearMonth text default ' ',
	childadd text default ' ',
	classname text default ' '
);

create table healthInsureTable (
	nps_index integer primary key autoincrement,
	nps_insuremoney integer default 0,
	nps_no integer default 0,
	nps_standard integer default 0
);

create table livingRecordTable (
	b_nd text default ' ',
	b_sd text default ' ',
	b_wd text default ' ',
	bjob text default ' ',
	bjobloc text default ' ',
	bname text default ' ',
	childNo integer default 0,
	cname1 text default ' ',
	cname2 text default ' ',
	crelation1 text default ' ',
	crelation2 text default ' ',
	e_nd text default ' ',
	e_sd text default ' ',
	e_wd text default ' ',
	ejob text default ' ',
	ejobloc text default ' ',
	ename text default ' ',
	f_nd text default ' ',
	f_sd text default ' ',
	f_wd text default ' ',
	fjob text default ' ',
	fjobloc text default ' ',
	fname text default ' ',
	habit1 text default ' ',
	habit2 text default ' ',
	habit3 text default ' ',
	habit4 text default ' ',
	habit5 text default ' ',
	m_nd text default ' ',
	m_sd text default ' ',
	m_wd text default ' ',
	mjob text default ' ',
	mjobloc text default ' ',
	mname text default ' ',
	ccm1 text default ' ',
	ccm2 text default ' ',
	ccm3 text default ' ',
	ccm4 text default ' ',
	ccm5 text default ' ',
	ccm6 text default ' ',
	ccm7 text default ' ',
	ccm8 text default ' ',
	cd1 text default ' ',
	cd2 text default ' ',
	cd3 text default ' ',
	cd4 text default ' ',
	cd5 text default ' ',
	cd6 text default ' ',
	cd7 text default ' ',
	cd8 text default ' ',
	checker text default ' ',
	ckg1 text default ' ',
	ckg2 text default ' ',
	ckg3 text default ' ',
	ckg4 text default ' ',
	ckg5 text default ' ',
	ckg6 text default ' ',
	ckg7 text default ' ',
	ckg8 text default ' ',
	i101 text default ' ',
	i102 text default ' ',
	i103 text default ' ',
	i104 text default ' ',
	i105 text default ' ',
	i11 text default ' ',
	i111 text default ' ',
	i112 text default ' ',
	i113 text default ' ',
	i114 text default ' ',
	i115 text default ' ',
	i12 text default ' ',
	i13 text default ' ',
	i14 text default ' ',
	i15 text default ' ',
	i21 text default ' ',
	i22 text default ' ',
	i23 text default ' ',
	i24 text default ' ',
	i25 text default ' ',
	i31 text default ' ',
	i32 text default ' ',
	i33 text default ' ',
	i34 text default ' ',
	i35 text default ' ',
	i41 text default ' ',
	i42 text default ' ',
	i43 text default ' ',
	i44 text default ' ',
	i45 text default ' ',
	i51 text default ' ',
	i52 text default ' ',
	i53 text default ' ',
	i54 text default ' ',
	i55 text default ' ',
	i61 text default ' ',
	i62 text default ' ',
	i63 text default ' ',
	i64 text default ' ',
	i65 text default ' ',
	i71 text default ' ',
	i72 text default ' ',
	i73 text default ' ',
	i74 text default ' ',
	i75 text default ' ',
	i81 text default ' ',
	i82 text default ' ',
	i83 text default ' ',
	i84 text default ' ',
	i85 text default ' ',
	i91 text default ' ',
	i92 text default ' ',
	i93 text default ' ',
	i94 text default ' ',
	i95 text default ' ',
	medical1 text default ' ',
	medical2 text default ' ',
	medical3 text default ' '
);

create table movieGroup (
	gindex integer primary key autoincrement,
	noteid text,
	gname text default ' '
);

create table MovieList (
	bno integer primary key autoincrement,
	noteid text,
	bookname text default ' ',
	buydate text default ' ',
	buymoney integer default 0,
	dataStatus text default ' ',
	dataStatusText text default ' ',
	gindex integer default 0,
	location text default ' ',
	printdate text default ' ',
	printwhere text default ' ',
	writer text default ' '
);

create table npsTable (
	nps_index integer primary key autoincrement,
	nps_insuremoney integer default 0,
	nps_standard integer default 0,
	nps_no integer default 0
);

create table reportBudgetMemo (
	noteid text,
	budgetproof text default ' ',
	budgetType text default ' ',
	budgetYear integer default 0,
	sCode text default ' '
);

create table salaryclassTable (
	sc_index integer primary key autoincrement,
	sc_no integer default 0,
	sc_value1 integer default 0,
	sc_value2 integer default 0,
	sc_value3 integer default 0,
	sc_value4 integer default 0,
	sc_value5 integer default 0
);

create table scheduleTable (
	noteid text
);

create table sCodeChangeTable (
	sCodeChangeIndex integer primary key autoincrement,
	noteid text,
	changeDate text default ' ',
	fromChange integer default 0,
	fromSCode text default ' ',
	toChange integer default 0,
	toSCode text default ' ',
	dataStatus text default ' ',
	dataStatusText text default ' ',
	fromBudget integer default 0,
	fromLCode text default ' ',
	fromMCode text default ' ',
	fromMemo text default ' ',
	fromReason text default ' ',
	fromText text default ' ',
	toBudget integer default 0,
	toLCode text default ' ',
	toMCode text default ' ',
	toMemo text default ' ',
	toReason text default ' ',
	toText text default ' '
);

create table toDoCheckTable (
	checkid integer primary key autoincrement,
	noteid text,
	cDate text default ' ',
	cMemo text default ' ',
	cStatus text default 'N'
);

create table toyGroup (
	gindex integer primary key autoincrement,
	noteid text,
	gname text default ' '
);

create table ToyList (
	bno integer primary key autoincrement,
	noteid text,
	bookname text default ' ',
	buydate text default ' ',
	buymoney integer default 0,
	dataStatus text default ' ',
	dataStatusText text default ' ',
	gindex integer default 0,
	location text default ' ',
	printdate text default ' ',
	printwhere text default ' ',
	writer text default ' '
);

create table treeTable (
	treeID integer primary key autoincrement,
	treeName text default ' ',
	treeParent integer default 0,
	treeType text default ' '
);

-- FormBatchPrint reads and updates the one row of saved batch-print choices (no where clause).
insert into checkBatchPrintTable default values;
