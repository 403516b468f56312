-- The main database (zalveNixWebServerDB). The OleDb stand-in creates zalveNixWebServerDB.db from this
-- file when it does not exist yet. Every table and column the program reads or writes.
create table zalveNixInformation (
	noteid text primary key,
	managerPassword text default ' ',
	userID integer default 0
);
