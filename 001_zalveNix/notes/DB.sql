-- The local notes database DB.mdb (Properties.Resources.DB): the tables and columns CDB and CDBNew use.
CREATE TABLE [User] (
	uid integer,
	[guid] text,
	list_iduid text,
	list_id text,
	content text,
	create_time datetime,
	update_time datetime,
	update_timeNet datetime,
	client_time datetime,
	state integer DEFAULT 0,
	isupdate boolean DEFAULT 0
);
CREATE TABLE TUserInfo (
	uid integer,
	nickname text,
	openid text,
	unionid text,
	city text,
	province text,
	createTime datetime,
	lastLoginTime datetime,
	enable boolean DEFAULT 0
);
