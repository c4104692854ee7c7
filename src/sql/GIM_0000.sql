-- GIM_0000: schema dell'applicazione (tabelle, viste, funzioni) e dati minimi di avvio.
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
create index ix_interventimtz_macchina on interventimtz (idxmacchina);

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
    um varchar(10) not null default 'NR',
    costounitario numeric(12, 2) not null default 0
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

-- ===================== funzioni =====================
-- k-esima scadenza (k = 0 e' la data di inizio) di una manutenzione programmata
create function fn_scadenza(p_inizio date, p_codfrequenza varchar, p_cadenza int, p_k int) returns date
language sql stable as $$
    select (p_inizio
            + make_interval(months => f.nummesi * p_cadenza * p_k, days => f.numgiorni * p_cadenza * p_k))::date
    from anagfrequenze f
    where f.codfrequenza = p_codfrequenza
$$;

-- prima scadenza successiva all'ultima gia' accodata (la data di inizio se nessuna e' stata accodata)
create function fn_prossimascadenza(p_inizio date, p_codfrequenza varchar, p_cadenza int, p_ultima date) returns date
language plpgsql stable as $$
declare
    k int := 0;
    d date;
begin
    d := fn_scadenza(p_inizio, p_codfrequenza, p_cadenza, 0);
    if d is null or p_ultima is null then
        return d;
    end if;
    while d <= p_ultima loop
        k := k + 1;
        d := fn_scadenza(p_inizio, p_codfrequenza, p_cadenza, k);
    end loop;
    return d;
end
$$;

-- accoda le manutenzioni programmate scadute: per ogni programma crea una richiesta (ambito 7,
-- stato 1) per ogni scadenza non futura non ancora accodata e registra l'ultima accodata;
-- restituisce il numero di richieste create
create function sp_accodamtzpro() returns int
language plpgsql as $$
declare
    r record;
    k int;
    d date;
    n int := 0;
begin
    for r in select * from mtzprogrammata order by idxintpro for update loop
        k := 0;
        loop
            d := fn_scadenza(r.inizio, r.codfrequenza, r.cadenza, k);
            exit when d is null or d > current_date;
            k := k + 1;
            continue when d <= r.ultimascadenza;
            insert into interventimtz (idxmacchina, idxstato, idxpriorita, idxtipo, idxambito, descrizione,
                                       richiedente, datarichiesta, isfermo, fermadalle, idxintpro, datascadenza)
            values (r.idxmacchina, 1, r.idxpriorita, r.idxtipo, 7, r.descrizione,
                    'Manutenzione programmata', now(), r.isfermo,
                    case when r.isfermo then d::timestamp end, r.idxintpro, d);
            update mtzprogrammata set ultimascadenza = d where idxintpro = r.idxintpro;
            n := n + 1;
        end loop;
    end loop;
    return n;
end
$$;

-- presa in carico: porta la richiesta dallo stato 1 (aperta) allo stato 2; restituisce le righe cambiate
create function sp_setpresaincarico(p_numintmtz int) returns int
language plpgsql as $$
declare
    n int;
begin
    update interventimtz
       set idxstato = 2, datapresaincarico = now()
     where numintmtz = p_numintmtz and idxstato = 1;
    get diagnostics n = row_count;
    return n;
end
$$;

-- clona una macchina: nuova chiave, codice = codice originale + '_' + nuova chiave; restituisce la nuova chiave
create function sp_clonamacchina(p_idxmacchina int) returns int
language plpgsql as $$
declare
    nuovo int;
begin
    if not exists (select 1 from macchine where idxmacchina = p_idxmacchina) then
        return null;
    end if;
    nuovo := nextval(pg_get_serial_sequence('macchine', 'idxmacchina'));
    insert into macchine (idxmacchina, idximpianto, codmacchina, nomemacchina, modello, matricola, anno,
                          idxlocazione, criticita, datainizio, datafine)
    select nuovo, idximpianto, codmacchina || '_' || nuovo, nomemacchina, modello, matricola, anno,
           idxlocazione, criticita, datainizio, datafine
      from macchine where idxmacchina = p_idxmacchina;
    insert into macc2fam (idxmacchina, idxfammacc)
    select nuovo, idxfammacc from macc2fam where idxmacchina = p_idxmacchina;
    return nuovo;
end
$$;

-- clona un impianto: nuova chiave, codice = codice originale + '_' + nuova chiave; restituisce la nuova chiave
create function sp_clonaimpianto(p_idximpianto int) returns int
language plpgsql as $$
declare
    nuovo int;
begin
    if not exists (select 1 from anagimpianti where idximpianto = p_idximpianto) then
        return null;
    end if;
    nuovo := nextval(pg_get_serial_sequence('anagimpianti', 'idximpianto'));
    insert into anagimpianti (idximpianto, codimpianto, descrizione, tipoimpianto, datainizio, datafine)
    select nuovo, codimpianto || '_' || nuovo, descrizione, tipoimpianto, datainizio, datafine
      from anagimpianti where idximpianto = p_idximpianto;
    insert into aperturaimpianti (idximpianto, giorno, orainizio, orafine)
    select nuovo, giorno, orainizio, orafine from aperturaimpianti where idximpianto = p_idximpianto;
    return nuovo;
end
$$;

-- sposta una macchina su un altro impianto; restituisce le righe cambiate
create function sp_spostamacchina(p_idxmacchina int, p_idximpianto int) returns int
language plpgsql as $$
declare
    n int;
begin
    update macchine set idximpianto = p_idximpianto where idxmacchina = p_idxmacchina;
    get diagnostics n = row_count;
    return n;
end
$$;

-- ===================== viste =====================
create view v_macchine as
select m.idxmacchina, m.idximpianto, m.codmacchina, m.nomemacchina, m.modello, m.matricola, m.anno,
       m.idxlocazione, m.criticita, m.datainizio, m.datafine,
       i.codimpianto, i.descrizione as descrimpianto,
       coalesce(l.descrizione, '') as descrlocazione
  from macchine m
  join anagimpianti i on i.idximpianto = m.idximpianto
  left join anaglocazioni l on l.idxlocazione = m.idxlocazione;

create view v_mtzprogexp as
select p.idxintpro, p.idxmacchina, m.codmacchina, m.nomemacchina, m.idximpianto,
       i.codimpianto, i.descrizione as descrimpianto,
       p.inizio, p.codfrequenza, f.descrizione as descrfrequenza, p.cadenza, p.descrizione,
       p.idxpriorita, pr.descrizione as descrpriorita, p.isfermo,
       p.idxtipo, t.descrizione as descrtipo, p.ultimascadenza,
       fn_prossimascadenza(p.inizio, p.codfrequenza, p.cadenza, p.ultimascadenza) as prossimascadenza
  from mtzprogrammata p
  join macchine m on m.idxmacchina = p.idxmacchina
  join anagimpianti i on i.idximpianto = m.idximpianto
  join anagfrequenze f on f.codfrequenza = p.codfrequenza
  join anagpriorita pr on pr.idxpriorita = p.idxpriorita
  join anagtipoguasto t on t.idxtipo = p.idxtipo;

create view v_intervexp as
select r.numintmtz, r.idxmacchina, m.codmacchina, m.nomemacchina, m.idximpianto,
       i.codimpianto, i.descrizione as descrimpianto,
       r.idxstato, s.descrizione as descrstato,
       r.idxpriorita, pr.descrizione as descrpriorita,
       r.idxtipo, t.descrizione as descrtipo,
       r.idxambito, a.descrizione as descrambito,
       r.idxcausale, c.descrizione as descrcausale,
       r.descrizione, r.richiedente, r.datarichiesta, r.isfermo, r.fermadalle,
       r.matroperatore, trim(coalesce(o.cognome, '') || ' ' || coalesce(o.nome, '')) as operatore,
       r.datapresaincarico, r.iniziolavori, r.finelavori, r.lavoroeseguito,
       r.idxintpro, (r.idxintpro is not null) as ismtzprog, r.datascadenza
  from interventimtz r
  join macchine m on m.idxmacchina = r.idxmacchina
  join anagimpianti i on i.idximpianto = m.idximpianto
  join anagstati s on s.idxstato = r.idxstato
  join anagpriorita pr on pr.idxpriorita = r.idxpriorita
  join anagtipoguasto t on t.idxtipo = r.idxtipo
  join anagambitoguasto a on a.idxambito = r.idxambito
  left join anagcausali c on c.idxcausale = r.idxcausale
  left join anagropermtz o on o.matricola = r.matroperatore;

-- richieste di manutenzione programmata accodate e non ancora chiuse/annullate
create view v_mtzpropending as
select r.numintmtz, r.idxintpro, r.datascadenza, r.datarichiesta, r.idxstato, r.descrstato,
       r.idximpianto, r.codimpianto, r.descrimpianto as nomeimpianto,
       r.idxmacchina, r.codmacchina, r.nomemacchina, r.descrizione,
       r.idxpriorita, r.descrpriorita, r.idxtipo, r.descrtipo, r.isfermo
  from v_intervexp r
 where r.idxintpro is not null and r.idxstato < 3;

-- esportazione piatta di tutte le richieste
create view v_alldata as
select r.numintmtz, r.datarichiesta, r.richiedente, r.codimpianto, r.descrimpianto,
       r.codmacchina, r.nomemacchina, r.descrstato, r.descrpriorita, r.descrtipo, r.descrambito,
       r.descrcausale, r.descrizione, r.isfermo, r.fermadalle, r.matroperatore, r.operatore,
       r.datapresaincarico, r.iniziolavori, r.finelavori, r.lavoroeseguito,
       round((extract(epoch from (r.finelavori - r.iniziolavori)) / 3600.0)::numeric, 2) as orelavoro,
       round((extract(epoch from (r.finelavori - r.fermadalle)) / 3600.0)::numeric, 2) as orefermo,
       r.ismtzprog, r.datascadenza
  from v_intervexp r;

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
