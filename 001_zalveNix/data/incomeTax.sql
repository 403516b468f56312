-- The Jet file incomeTax.mdb beside the program: the monthly income tax that FormBudgetIncomeAuto adds
-- to the pay budget. sfrom <= pay < sto, in thousands of won; incomeTax in won. A few plain brackets.
create table incomeTaxTable (
	sfrom integer,
	sto integer,
	incomeTax integer default 0
);
insert into incomeTaxTable values (0, 1000, 0);
insert into incomeTaxTable values (1000, 1500, 8000);
insert into incomeTaxTable values (1500, 2000, 17000);
insert into incomeTaxTable values (2000, 2500, 35000);
insert into incomeTaxTable values (2500, 3000, 66000);
insert into incomeTaxTable values (3000, 10000, 100000);
