-- The updater's local Jet database zalvenixUpdate.mdb: the version of each file it has put in place.
create table updateFileTable (
	fileName	text,
	fileVersion	text
);
