-- Stand-in for the ERP's database: the tables and columns that the plug-in's SQL names, the
-- identifier procedure, the T-SQL helpers PostgreSQL lacks, and a few sample rows.
DROP SCHEMA IF EXISTS public CASCADE;
CREATE SCHEMA public;

-- T-SQL that the given SQL uses unchanged.
CREATE FUNCTION isnull(anyelement, anyelement) RETURNS anyelement AS 'SELECT coalesce($1, $2)' LANGUAGE sql;
CREATE FUNCTION getdate() RETURNS timestamp AS 'SELECT localtimestamp' LANGUAGE sql;
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

CREATE TABLE adr__Ewid (
	adr_Id serial PRIMARY KEY,
	adr_TypAdresu int NOT NULL,
	adr_IdObiektu int NOT NULL,
	adr_NIP varchar(20)
);

CREATE TABLE dok__Dokument (
	dok_Id serial PRIMARY KEY,
	dok_DataWyst timestamp
);

CREATE TABLE nz__Finanse (
	nzf_Id serial PRIMARY KEY,
	nzf_Data timestamp
);

CREATE TABLE tw__Towar (
	tw_Id int PRIMARY KEY,
	tw_Symbol varchar(20) NOT NULL,
	tw_SklepInternet int NOT NULL DEFAULT 0,
	tw_SprzedazMobilna int NOT NULL DEFAULT 0,
	tw_SerwisAukcyjny int NOT NULL DEFAULT 0
);

CREATE TABLE tw_ZdjecieTw (
	zd_Id int PRIMARY KEY,
	zd_IdTowar int NOT NULL REFERENCES tw__Towar,
	zd_Zdjecie bytea NOT NULL,
	zd_Glowne boolean NOT NULL,
	zd_CRC int NOT NULL
);

-- Last identifier given out per table.
CREATE TABLE identyfikator (
	id_Tabela varchar(50) PRIMARY KEY,
	id_Ostatni int NOT NULL
);

-- Reserves liczba new identifiers for the table nazwa and returns the first of them.
CREATE FUNCTION spIdentyfikator(nazwa text, liczba int, OUT wynik int) AS $$
	INSERT INTO identyfikator VALUES (nazwa, liczba)
	ON CONFLICT (id_Tabela) DO UPDATE SET id_Ostatni = identyfikator.id_Ostatni + liczba
	RETURNING id_Ostatni - liczba + 1;
$$ LANGUAGE sql;

INSERT INTO adr__Ewid (adr_TypAdresu, adr_IdObiektu, adr_NIP) VALUES (8, 1, '123-456-32-18');
INSERT INTO dok__Dokument (dok_DataWyst) VALUES ('2026-11-30');
INSERT INTO tw__Towar VALUES (1, 'KUBEK-01', 1, 0, 0), (2, 'TALERZ-02', 1, 1, 0), (3, 'MISKA-03', 0, 0, 1);
