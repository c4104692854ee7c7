-- GIM_0001: funzioni e viste dell'applicazione (create or replace: si puo' rieseguire).

-- ===================== funzioni =====================
-- k-esima scadenza (k = 0 e' la data di inizio) di una manutenzione programmata
create or replace function fn_scadenza(p_inizio date, p_codfrequenza varchar, p_cadenza int, p_k int) returns date
language sql stable as $$
    select (p_inizio
            + make_interval(months => f.nummesi * p_cadenza * p_k, days => f.numgiorni * p_cadenza * p_k))::date
    from anagfrequenze f
    where f.codfrequenza = p_codfrequenza
$$;

-- prima scadenza successiva all'ultima gia' accodata (la data di inizio se nessuna e' stata accodata)
create or replace function fn_prossimascadenza(p_inizio date, p_codfrequenza varchar, p_cadenza int, p_ultima date) returns date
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
create or replace function sp_accodamtzpro() returns int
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
create or replace function sp_setpresaincarico(p_numintmtz int) returns int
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
create or replace function sp_clonamacchina(p_idxmacchina int) returns int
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
create or replace function sp_clonaimpianto(p_idximpianto int) returns int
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
create or replace function sp_spostamacchina(p_idxmacchina int, p_idximpianto int) returns int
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
create or replace view v_macchine as
select m.idxmacchina, m.idximpianto, m.codmacchina, m.nomemacchina, m.modello, m.matricola, m.anno,
       m.idxlocazione, m.criticita, m.datainizio, m.datafine,
       i.codimpianto, i.descrizione as descrimpianto,
       coalesce(l.descrizione, '') as descrlocazione
  from macchine m
  join anagimpianti i on i.idximpianto = m.idximpianto
  left join anaglocazioni l on l.idxlocazione = m.idxlocazione;

create or replace view v_mtzprogexp as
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

create or replace view v_intervexp as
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
create or replace view v_mtzpropending as
select r.numintmtz, r.idxintpro, r.datascadenza, r.datarichiesta, r.idxstato, r.descrstato,
       r.idximpianto, r.codimpianto, r.descrimpianto as nomeimpianto,
       r.idxmacchina, r.codmacchina, r.nomemacchina, r.descrizione,
       r.idxpriorita, r.descrpriorita, r.idxtipo, r.descrtipo, r.isfermo
  from v_intervexp r
 where r.idxintpro is not null and r.idxstato < 3;

-- esportazione piatta di tutte le richieste
create or replace view v_alldata as
select r.numintmtz, r.datarichiesta, r.richiedente, r.codimpianto, r.descrimpianto,
       r.codmacchina, r.nomemacchina, r.descrstato, r.descrpriorita, r.descrtipo, r.descrambito,
       r.descrcausale, r.descrizione, r.isfermo, r.fermadalle, r.matroperatore, r.operatore,
       r.datapresaincarico, r.iniziolavori, r.finelavori, r.lavoroeseguito,
       round((extract(epoch from (r.finelavori - r.iniziolavori)) / 3600.0)::numeric, 2) as orelavoro,
       round((extract(epoch from (r.finelavori - r.fermadalle)) / 3600.0)::numeric, 2) as orefermo,
       r.ismtzprog, r.datascadenza
  from v_intervexp r;

insert into app_versione (versione) values (1) on conflict do nothing;
