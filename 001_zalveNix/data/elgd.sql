-- The local settings file elgd.dll (a Jet file beside the program): the saved login.
create table setUpTable (
	saveID text,
	savePW text,
	userID text,
	userPW text
);
insert into setUpTable (saveID, savePW, userID, userPW) values ('N', 'N', '.', '.');
