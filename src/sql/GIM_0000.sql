-- GIM_0000: schema dell'applicazione (tabelle) e dati minimi di avvio; viste e funzioni in GIM_0001.
-- Ricostruisce da zero gli oggetti dell'app: prima li elimina (IF EXISTS ... CASCADE), poi li crea.
-- Non tocca le tabelle della libreria (utente, diritti, pagine, lingue, vocabolario, sw_versioni).

-- ===================== pulizia =====================
drop view if exists v_alldata cascade;
drop view if exists v_mtzpropending cascade;
drop view if exists v_intervexp cascade;
drop view if exists v_mtzprogexp cascade;
drop view if exists v_macchine cascade;

drop function if exists sp_setpresaincarico(int) cascade;
drop function if exists sp_clonamacchina(int) cascade;
drop function if exists sp_clonaimpianto(int) cascade;
drop function if exists sp_spostamacchina(int, int) cascade;
drop function if exists sp_accodamtzpro() cascade;
drop function if exists fn_scadenza(date, varchar, int, int) cascade;
drop function if exists fn_prossimascadenza(date, varchar, int, date) cascade;

drop table if exists movmag cascade;
drop table if exists tag2item cascade;
drop table if exists tag2macc cascade;
drop table if exists anagitems cascade;
drop table if exists anagtags cascade;
drop table if exists anagtiporisorsa cascade;
drop table if exists filtsta cascade;
drop table if exists filtimp cascade;
drop table if exists filtmac cascade;
drop table if exists calff cascade;
drop table if exists interventimtz cascade;
drop table if exists mtzprogrammata cascade;
drop table if exists anagfrequenze cascade;
drop table if exists macc2fam cascade;
drop table if exists anagcausali cascade;
drop table if exists anagfammacchine cascade;
drop table if exists aperturaimpianti cascade;
drop table if exists macchine cascade;
drop table if exists anaglocazioni cascade;
drop table if exists anagimpianti cascade;
drop table if exists anagropermtz cascade;
drop table if exists anagambitoguasto cascade;
drop table if exists anagtipoguasto cascade;
drop table if exists anagpriorita cascade;
drop table if exists anagstati cascade;
drop table if exists app_versione cascade;

-- ===================== tabelle =====================
create table app_versione (
    versione int not null primary key,
    dataagg timestamp not null default now()
);

create table anagstati (
    idxstato int not null primary key,
    descrizione varchar(100) not null,
    stile varchar(50) not null
);

create table anagpriorita (
    idxpriorita int not null primary key,
    descrizione varchar(100) not null,
    stile varchar(50) not null
);

create table anagtipoguasto (
    idxtipo serial primary key,
    descrizione varchar(100) not null
);

create table anagambitoguasto (
    idxambito serial primary key,
    descrizione varchar(100) not null
);

create table anagropermtz (
    matricola varchar(20) not null primary key,
    cognome varchar(100) not null,
    nome varchar(100) not null
);

create table anagimpianti (
    idximpianto serial primary key,
    codimpianto varchar(50) not null,
    descrizione varchar(200) not null,
    tipoimpianto varchar(100) not null default '',
    datainizio date not null default current_date,
    datafine date not null default date '2099-12-31'
);

create table anaglocazioni (
    idxlocazione serial primary key,
    codlocazione varchar(50) not null,
    descrizione varchar(200) not null
);

create table macchine (
    idxmacchina serial primary key,
    idximpianto int not null references anagimpianti (idximpianto),
    codmacchina varchar(50) not null,
    nomemacchina varchar(200) not null,
    modello varchar(100) not null default '',
    matricola varchar(100) not null default '',
    anno int not null default 0,
    idxlocazione int not null default 0,
    criticita int not null default 0,
    datainizio date not null default current_date,
    datafine date not null default date '2099-12-31'
);

-- orari di apertura degli impianti per giorno della settimana (1 = lunedi ... 7 = domenica)
create table aperturaimpianti (
    idximpianto int not null references anagimpianti (idximpianto) on delete cascade,
    giorno int not null check (giorno between 1 and 7),
    orainizio varchar(5) not null default '08:00',
    orafine varchar(5) not null default '17:00',
    primary key (idximpianto, giorno)
);

create table anagfammacchine (
    idxfammacc serial primary key,
    descrizione varchar(200) not null
);

create table macc2fam (
    idxmacchina int not null references macchine (idxmacchina) on delete cascade,
    idxfammacc int not null references anagfammacchine (idxfammacc) on delete cascade,
    primary key (idxmacchina, idxfammacc)
);

-- causali di guasto, per famiglia di macchine (0 = valida per tutte)
create table anagcausali (
    idxcausale serial primary key,
    idxfammacc int not null default 0,
    descrizione varchar(200) not null,
    attivo boolean not null default true
);

-- unita' di frequenza della manutenzione programmata: una unita' vale numgiorni giorni + nummesi mesi
create table anagfrequenze (
    codfrequenza varchar(10) not null primary key,
    descrizione varchar(100) not null,
    numgiorni int not null default 0,
    nummesi int not null default 0
);

create table mtzprogrammata (
    idxintpro serial primary key,
    idxmacchina int not null references macchine (idxmacchina) on delete cascade,
    inizio date not null,
    codfrequenza varchar(10) not null references anagfrequenze (codfrequenza),
    cadenza int not null default 1 check (cadenza > 0),
    descrizione text not null,
    idxpriorita int not null references anagpriorita (idxpriorita),
    isfermo boolean not null default false,
    idxtipo int not null references anagtipoguasto (idxtipo),
    ultimascadenza date
);

create table interventimtz (
    numintmtz serial primary key,
    idxmacchina int not null references macchine (idxmacchina),
    idxstato int not null default 1 references anagstati (idxstato),
    idxpriorita int not null references anagpriorita (idxpriorita),
    idxtipo int not null references anagtipoguasto (idxtipo),
    idxambito int not null references anagambitoguasto (idxambito),
    idxcausale int references anagcausali (idxcausale),
    descrizione text not null,
    richiedente varchar(100) not null default '',
    datarichiesta timestamp not null default now(),
    isfermo boolean not null default false,
    fermadalle timestamp,
    matroperatore varchar(20) references anagropermtz (matricola) on update cascade,
    datapresaincarico timestamp,
    iniziolavori timestamp,
    finelavori timestamp,
    lavoroeseguito text,
    idxintpro int references mtzprogrammata (idxintpro) on delete set null,
    datascadenza date
);

-- calendario delle chiusure (giorni festivi / fermate)
create table calff (
    data date not null primary key,
    descrizione varchar(200) not null default ''
);

-- filtri di analisi per utente
create table filtsta (
    usernamead varchar(100) not null,
    idxstato int not null,
    primary key (usernamead, idxstato)
);
create table filtimp (
    usernamead varchar(100) not null,
    idximpianto int not null,
    primary key (usernamead, idximpianto)
);
create table filtmac (
    usernamead varchar(100) not null,
    idxmacchina int not null,
    primary key (usernamead, idxmacchina)
);

create table anagtiporisorsa (
    idxtiporisorsa serial primary key,
    codtiporisorsa varchar(50) not null,
    um varchar(10) not null default 'NR',
    descrizione varchar(200) not null default '',
    valuta varchar(10) not null default 'EUR'
);

-- tag: tagcodeorig e' il codice originale da cui il tag e' stato ricodificato (sinonimo)
create table anagtags (
    tagcode varchar(50) not null primary key,
    tagclass varchar(50) not null default '',
    descrizione varchar(200) not null default '',
    tagcodeorig varchar(50)
);

create table anagitems (
    idxitem serial primary key,
    coditem varchar(50) not null,
    descrizione varchar(200) not null default '',
    um varchar(10) not null default 'NR'
);

create table tag2item (
    idxitem int not null references anagitems (idxitem) on delete cascade,
    tagcode varchar(50) not null references anagtags (tagcode) on update cascade on delete cascade,
    primary key (idxitem, tagcode)
);

create table tag2macc (
    tagcode varchar(50) not null references anagtags (tagcode) on update cascade on delete cascade,
    idxmacchina int not null references macchine (idxmacchina) on delete cascade,
    primary key (tagcode, idxmacchina)
);

-- movimenti di magazzino (consumo ricambi) legati a una richiesta
create table movmag (
    idxmovmag serial primary key,
    idxitem int not null references anagitems (idxitem),
    numintmtz int not null references interventimtz (numintmtz) on delete cascade,
    qty numeric(12, 3) not null default 1,
    datamov timestamp not null default now()
);

-- ===================== dati di avvio =====================
insert into anagstati (idxstato, descrizione, stile) values
    (1, 'Aperta', 'semaforoRosso'),
    (2, 'Presa in carico', 'semaforoGiallo'),
    (3, 'Chiusa', 'semaforoVerde'),
    (4, 'Annullata', 'semaforoGrigio');

insert into anagpriorita (idxpriorita, descrizione, stile) values
    (1, 'P1 - Urgente', 'semaforoRosso'),
    (2, 'P2 - Alta', 'semaforoGiallo'),
    (3, 'P3 - Normale', 'semaforoVerde');

insert into anagtipoguasto (idxtipo, descrizione) values
    (1, 'Meccanico'),
    (2, 'Elettrico'),
    (3, 'Elettronico'),
    (4, 'Idraulico / pneumatico'),
    (5, 'Altro');

insert into anagambitoguasto (idxambito, descrizione) values
    (1, 'Produzione'),
    (2, 'Sicurezza'),
    (3, 'Qualita'''),
    (4, 'Ambiente'),
    (5, 'Servizi generali'),
    (6, 'Altro'),
    (7, 'Manutenzione programmata');

insert into anagfrequenze (codfrequenza, descrizione, numgiorni, nummesi) values
    ('G', 'Giorni', 1, 0),
    ('S', 'Settimane', 7, 0),
    ('M', 'Mesi', 0, 1),
    ('A', 'Anni', 0, 12);

insert into anagropermtz (matricola, cognome, nome) values
    ('0000', 'Manutenzione', 'Generica');

insert into anagimpianti (idximpianto, codimpianto, descrizione, tipoimpianto, datainizio, datafine) values
    (0, 'ND', 'Non assegnato', 'n.d.', date '2000-01-01', date '2099-12-31'),
    (1, 'STAB', 'Stabilimento', 'n.d.', date '2000-01-01', date '2099-12-31');

insert into anaglocazioni (idxlocazione, codlocazione, descrizione) values
    (0, 'ND', 'Non definita');

insert into aperturaimpianti (idximpianto, giorno, orainizio, orafine)
select 1, g, '08:00', '17:00' from generate_series(1, 5) g;

insert into macchine (idxmacchina, idximpianto, codmacchina, nomemacchina, modello, matricola, anno, datainizio, datafine) values
    (1, 1, 'M001', 'Macchina generica', 'n.d.', '', 2000, date '2000-01-01', date '2099-12-31');

-- allinea le sequenze dopo gli inserimenti con chiave esplicita
do $$
begin
    perform setval(pg_get_serial_sequence('anagtipoguasto', 'idxtipo'), (select max(idxtipo) from anagtipoguasto));
    perform setval(pg_get_serial_sequence('anagambitoguasto', 'idxambito'), (select max(idxambito) from anagambitoguasto));
    perform setval(pg_get_serial_sequence('anagimpianti', 'idximpianto'), (select max(idximpianto) from anagimpianti));
    perform setval(pg_get_serial_sequence('anaglocazioni', 'idxlocazione'), 1, false);
    perform setval(pg_get_serial_sequence('macchine', 'idxmacchina'), (select max(idxmacchina) from macchine));
end
$$;

insert into app_versione (versione) values (0);
