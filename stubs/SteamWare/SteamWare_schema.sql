-- Stand-in for the maker's library SteamWare: its own tables (users, rights, pages, languages,
-- vocabulary, versions) in the application's database. Idempotent.
CREATE TABLE IF NOT EXISTS utente (
    username    varchar(100) PRIMARY KEY,
    dominio     varchar(100) NOT NULL DEFAULT '',
    cognome     varchar(100) NOT NULL DEFAULT '',
    nome        varchar(100) NOT NULL DEFAULT '',
    cdc         varchar(50)  NOT NULL DEFAULT '',
    email       varchar(200) NOT NULL DEFAULT '',
    matricola   varchar(50)  NOT NULL DEFAULT '',
    sigla       varchar(20)  NOT NULL DEFAULT '',
    lingua      varchar(5)   NOT NULL DEFAULT 'it'
);
CREATE UNIQUE INDEX IF NOT EXISTS utente_username_lower ON utente (lower(username));

CREATE TABLE IF NOT EXISTS diritti (
    username      varchar(100) NOT NULL,
    cdc           varchar(50)  NOT NULL,
    modulo        varchar(50)  NOT NULL,
    cod_funzione  varchar(50)  NOT NULL,
    PRIMARY KEY (username, cdc, modulo, cod_funzione)
);

-- pagine del sito: cod_funzione = diritto richiesto ('' = pagina pubblica);
-- gruppo = lemma della voce di menu che la contiene ('' = primo livello); in_menu = mostrata nel menu
CREATE TABLE IF NOT EXISTS pagine (
    url           varchar(200) PRIMARY KEY,
    nome          varchar(100) NOT NULL,
    descrizione   varchar(300) NOT NULL DEFAULT '',
    cod_funzione  varchar(50)  NOT NULL DEFAULT '',
    gruppo        varchar(100) NOT NULL DEFAULT '',
    ordine        int          NOT NULL DEFAULT 0,
    in_menu       boolean      NOT NULL DEFAULT true
);

CREATE TABLE IF NOT EXISTS lingue (
    cod_lingua   varchar(5) PRIMARY KEY,
    descrizione  varchar(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS vocabolario (
    lemma       varchar(200) NOT NULL,
    lingua      varchar(5)   NOT NULL REFERENCES lingue (cod_lingua),
    traduzione  text         NOT NULL DEFAULT '',
    PRIMARY KEY (lemma, lingua)
);

CREATE TABLE IF NOT EXISTS sw_versioni (
    nome      varchar(20) PRIMARY KEY,
    versione  int NOT NULL
);
