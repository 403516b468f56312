-- The Jet file taxTable2010.mdb beside the program: the simplified monthly income-tax table that
-- FormPayInput reads for pay dates up to 2010. payFrom <= pay < payTo, in thousands of won; taxN is
-- the tax for N dependants, taxN_1 with the extra deduction for many dependants, taxN_2 with children.
-- A few plain brackets from 800,000 won up.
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
	tax11 integer default 0,
	tax1_1 integer default 0,
	tax2_1 integer default 0,
	tax3_1 integer default 0,
	tax4_1 integer default 0,
	tax5_1 integer default 0,
	tax6_1 integer default 0,
	tax7_1 integer default 0,
	tax8_1 integer default 0,
	tax9_1 integer default 0,
	tax10_1 integer default 0,
	tax11_1 integer default 0,
	tax1_2 integer default 0,
	tax2_2 integer default 0,
	tax3_2 integer default 0,
	tax4_2 integer default 0,
	tax5_2 integer default 0,
	tax6_2 integer default 0,
	tax7_2 integer default 0,
	tax8_2 integer default 0,
	tax9_2 integer default 0,
	tax10_2 integer default 0,
	tax11_2 integer default 0
);
insert into taxTable values (800, 1000, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
insert into taxTable values (1000, 1500, 8800, 6600, 4400, 2200, 0, 0, 0, 0, 0, 0, 0, 7700, 5500, 3300, 1100, 0, 0, 0, 0, 0, 0, 0, 6600, 4400, 2200, 0, 0, 0, 0, 0, 0, 0, 0);
insert into taxTable values (1500, 2000, 18700, 14850, 11000, 7150, 3300, 0, 0, 0, 0, 0, 0, 16770, 12920, 9070, 5220, 1370, 0, 0, 0, 0, 0, 0, 14850, 11000, 7150, 3300, 0, 0, 0, 0, 0, 0, 0);
insert into taxTable values (2000, 2500, 38500, 33000, 27500, 22000, 16500, 11000, 5500, 0, 0, 0, 0, 35750, 30250, 24750, 19250, 13750, 8250, 2750, 0, 0, 0, 0, 33000, 27500, 22000, 16500, 11000, 5500, 0, 0, 0, 0, 0);
insert into taxTable values (2500, 3000, 72600, 64350, 56100, 47850, 39600, 31350, 23100, 14850, 6600, 0, 0, 68470, 60220, 51970, 43720, 35470, 27220, 18970, 10720, 2470, 0, 0, 64350, 56100, 47850, 39600, 31350, 23100, 14850, 6600, 0, 0, 0);
insert into taxTable values (3000, 10000, 110000, 99000, 88000, 77000, 66000, 55000, 44000, 33000, 22000, 11000, 0, 104500, 93500, 82500, 71500, 60500, 49500, 38500, 27500, 16500, 5500, 0, 99000, 88000, 77000, 66000, 55000, 44000, 33000, 22000, 11000, 0, 0);
