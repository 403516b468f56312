-- The Jet file taxTable.mdb beside the program: the simplified monthly income-tax table that
-- FormPayInput reads for pay dates after 2010. payFrom <= pay < payTo, in thousands of won; taxN is
-- the monthly tax in won for N dependants. A few plain brackets from 800,000 won up.
create table taxTable (
	payFrom integer,
	payTo integer,
	tax1 integer default 0,
	tax2 integer default 0,
	tax3 integer default 0,
	tax4 integer default 0,
	tax5 integer default 0,
	tax6 integer default 0,
	tax7 integer default 0,
	tax8 integer default 0,
	tax9 integer default 0,
	tax10 integer default 0,
	tax11 integer default 0
);
insert into taxTable values (800, 1000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
insert into taxTable values (1000, 1500, 8000, 6000, 4000, 2000, 0, 0, 0, 0, 0, 0, 0);
insert into taxTable values (1500, 2000, 17000, 13500, 10000, 6500, 3000, 0, 0, 0, 0, 0, 0);
insert into taxTable values (2000, 2500, 35000, 30000, 25000, 20000, 15000, 10000, 5000, 0, 0, 0, 0);
insert into taxTable values (2500, 3000, 66000, 58500, 51000, 43500, 36000, 28500, 21000, 13500, 6000, 0, 0);
insert into taxTable values (3000, 10000, 100000, 90000, 80000, 70000, 60000, 50000, 40000, 30000, 20000, 10000, 0);
