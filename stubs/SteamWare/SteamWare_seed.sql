-- Stand-in for the maker's library SteamWare: start data of its tables (languages, users and
-- rights, the site's pages, vocabulary, versions). Idempotent.
INSERT INTO lingue (cod_lingua, descrizione) VALUES
    ('it', 'Italiano'),
    ('en', 'English')
ON CONFLICT DO NOTHING;

INSERT INTO utente (dominio, username, cognome, nome, cdc, email, matricola, sigla, lingua) VALUES
    ('GIM', 'admin',  'Rossi',   'Mario', 'GIM', 'mario.rossi@example.com', '0001', 'MR', 'it'),
    ('GIM', 'utente', 'Bianchi', 'Luca',  'GIM', 'luca.bianchi@example.com', '0002', 'LB', 'it')
ON CONFLICT DO NOTHING;

INSERT INTO diritti (username, cdc, modulo, cod_funzione) VALUES
    ('admin',  'GIM', 'GIM', 'GIM_USER'),
    ('admin',  'GIM', 'GIM', 'GIM_SU'),
    ('utente', 'GIM', 'GIM', 'GIM_USER')
ON CONFLICT DO NOTHING;

INSERT INTO pagine (url, nome, descrizione, cod_funzione, gruppo, ordine, in_menu) VALUES
    ('Default.aspx',                         'titDefault',             'Pagina iniziale',                                '',         '',                    0,  false),
    ('login.aspx',                           'titLogin',               'Accesso utente',                                 '',         '',                    1,  false),
    ('forceUser.aspx',                       'titForceUser',           'Accesso con utente indicato',                    '',         '',                    2,  false),
    ('unauthorized.aspx',                    'titUnauthorized',        'Utente non autorizzato',                         '',         '',                    3,  false),
    ('autoEnroll.aspx',                      'titAutoEnroll',          'Registrazione nuovo utente',                     '',         '',                    4,  false),
    ('menu.aspx',                            'titMenu',                'Menu principale',                                'GIM_USER', '',                    10, true),
    ('insertRichiesta.aspx',                 'titInsertRichiesta',     'Inserimento richiesta di intervento',            'GIM_USER', 'menuRichieste',       20, true),
    ('elencoRichieste.aspx',                 'titElencoRichieste',     'Elenco richieste di intervento',                 'GIM_USER', 'menuRichieste',       21, true),
    ('dettaglioIntervento.aspx',             'titDettaglioIntervento', 'Dettaglio intervento',                           'GIM_USER', 'menuRichieste',       22, false),
    ('mtzProg.aspx',                         'titMtzProg',             'Manutenzione programmata',                       'GIM_USER', 'menuManutenzione',    30, true),
    ('GIM_site/ConsumoRic.aspx',             'titConsumoRic',          'Consumo ricambi dell''intervento',               'GIM_USER', 'menuManutenzione',    31, false),
    ('impianti.aspx',                        'titImpianti',            'Impianti e macchine',                            'GIM_USER', 'menuImpianti',        40, true),
    ('macchine.aspx',                        'titMacchine',            'Macchine',                                       'GIM_USER', 'menuImpianti',        41, true),
    ('aperturaImpianti.aspx',                'titAperturaImpianti',    'Apertura impianti',                              'GIM_SU',   'menuImpianti',        42, true),
    ('assegnazioniMacchineImpianti.aspx',    'titAssegnazioniMacchine','Assegnazione macchine agli impianti',            'GIM_SU',   'menuImpianti',        43, true),
    ('famiglieMacchine.aspx',                'titFamiglieMacchine',    'Famiglie di macchine',                           'GIM_SU',   'menuImpianti',        44, true),
    ('calendChiusura.aspx',                  'titCalendChiusura',      'Calendario delle chiusure',                      'GIM_SU',   'menuAnagrafiche',     50, true),
    ('anagOperatoriMtz.aspx',                'titOperatoriMtz',        'Operatori di manutenzione',                      'GIM_SU',   'menuAnagrafiche',     51, true),
    ('anagAmbitiGuasto.aspx',                'titAmbitiGuasto',        'Ambiti di guasto',                               'GIM_SU',   'menuAnagrafiche',     52, true),
    ('tipoGuasto.aspx',                      'titTipoGuasto',          'Tipi di guasto',                                 'GIM_SU',   'menuAnagrafiche',     53, true),
    ('gestioneCausali.aspx',                 'titCausali',             'Causali di guasto',                              'GIM_SU',   'menuAnagrafiche',     54, true),
    ('priorita.aspx',                        'titPriorita',            'Priorità delle richieste',                       'GIM_SU',   'menuAnagrafiche',     55, true),
    ('gestAnagrTbl.aspx',                    'titGestAnagrTbl',        'Tabelle anagrafiche',                            'GIM_SU',   'menuAnagrafiche',     56, false),
    ('GIM_site/AnagTags.aspx',               'titAnagTags',            'Anagrafica dei tag',                             'GIM_SU',   'menuAnagrafiche',     57, true),
    ('GIM_site/AnagTipoRisorsa.aspx',        'titTipoRisorsa',         'Tipi di risorsa',                                'GIM_SU',   'menuAnagrafiche',     58, true),
    ('GIM_site/anagLocazioni.aspx',          'titLocazioni',           'Locazioni',                                      'GIM_SU',   'menuAnagrafiche',     59, true),
    ('report_analisi.aspx',                  'titReportAnalisi',       'Report e analisi degli interventi',              'GIM_USER', 'menuReport',          60, true),
    ('report_impianti.aspx',                 'titReportImpianti',      'Report degli impianti',                          'GIM_USER', 'menuReport',          61, true),
    ('report_periodoAnalisi.aspx',           'titPeriodoAnalisi',      'Scelta del periodo di analisi',                  'GIM_SU',   'menuReport',          62, false),
    ('ExportPdf.aspx',                       'titExportPdf',           'Esportazione report in PDF',                     'GIM_USER', 'menuReport',          63, false),
    ('ExcelExportMtzPrevPending.aspx',       'titExpMtzPrevPending',   'Esportazione manutenzioni programmate in attesa','GIM_USER', 'menuReport',          64, false),
    ('GIM_site/ExcelExportMtzPrev.aspx',     'titExpMtzPrev',          'Esportazione manutenzioni programmate',          'GIM_USER', 'menuReport',          65, false),
    ('GIM_site/ExcelExportAllData.aspx',     'titExpAllData',          'Esportazione di tutti i dati',                   'GIM_USER', 'menuReport',          66, false),
    ('GIM_site/ExcelExportReportIntAll.aspx','titExpReportIntAll',     'Esportazione report interventi',                 'GIM_USER', 'menuReport',          67, false),
    ('vocabolario.aspx',                     'titVocabolario',         'Vocabolario delle traduzioni',                   'GIM_SU',   'menuAmministrazione', 70, true),
    ('updateVoc.aspx',                       'titUpdateVoc',           'Aggiornamento del vocabolario',                  'GIM_SU',   'menuAmministrazione', 71, true),
    ('gestUtentiGIM.aspx',                   'titGestUtenti',          'Gestione utenti e superutenti',                  'GIM_SU',   'menuAmministrazione', 72, true),
    ('Default2.aspx',                        'titAdminDB',             'Amministrazione del database',                   'GIM_SU',   'menuAmministrazione', 73, true),
    ('chLang.aspx',                          'titChLang',              'Cambio lingua',                                  'GIM_USER', '',                    80, true),
    ('help.aspx',                            'titHelp',                'Guida in linea',                                 'GIM_USER', '',                    90, true)
ON CONFLICT DO NOTHING;

INSERT INTO vocabolario (lemma, lingua, traduzione) VALUES
    ('GIM_titolo',              'it', 'Gestione Manutenzione'),
    ('GIM_titolo',              'en', 'Maintenance Management'),
    ('GIM_benvenuto',           'it', 'Benvenuto nella gestione della manutenzione'),
    ('GIM_benvenuto',           'en', 'Welcome to maintenance management'),
    ('LogOut',                  'it', 'Esci'),
    ('LogOut',                  'en', 'Log out'),
    ('Update',                  'it', 'Aggiorna'),
    ('Update',                  'en', 'Update'),
    ('User',                    'it', 'Utente'),
    ('User',                    'en', 'User'),
    ('utenteNonAutorizzato',    'it', 'Utente non autorizzato'),
    ('utenteNonAutorizzato',    'en', 'User not authorized'),
    ('menuRichieste',           'it', 'Richieste'),
    ('menuRichieste',           'en', 'Requests'),
    ('menuManutenzione',        'it', 'Manutenzione'),
    ('menuManutenzione',        'en', 'Maintenance'),
    ('menuImpianti',            'it', 'Impianti'),
    ('menuImpianti',            'en', 'Plants'),
    ('menuAnagrafiche',         'it', 'Anagrafiche'),
    ('menuAnagrafiche',         'en', 'Master data'),
    ('menuReport',              'it', 'Report'),
    ('menuReport',              'en', 'Reports'),
    ('menuAmministrazione',     'it', 'Amministrazione'),
    ('menuAmministrazione',     'en', 'Administration'),
    ('titMenu',                 'it', 'Menu'),
    ('titMenu',                 'en', 'Menu'),
    ('titInsertRichiesta',      'it', 'Nuova richiesta'),
    ('titInsertRichiesta',      'en', 'New request'),
    ('titElencoRichieste',      'it', 'Elenco richieste'),
    ('titElencoRichieste',      'en', 'Request list'),
    ('titMtzProg',              'it', 'Manutenzione programmata'),
    ('titMtzProg',              'en', 'Scheduled maintenance'),
    ('titImpianti',             'it', 'Impianti'),
    ('titImpianti',             'en', 'Plants'),
    ('titMacchine',             'it', 'Macchine'),
    ('titMacchine',             'en', 'Machines'),
    ('titPriorita',             'it', 'Priorità'),
    ('titPriorita',             'en', 'Priorities'),
    ('titVocabolario',          'it', 'Vocabolario'),
    ('titVocabolario',          'en', 'Vocabulary'),
    ('titGestUtenti',           'it', 'Gestione utenti'),
    ('titGestUtenti',           'en', 'User management'),
    ('titChLang',               'it', 'Lingua'),
    ('titChLang',               'en', 'Language'),
    ('titHelp',                 'it', 'Guida'),
    ('titHelp',                 'en', 'Help')
ON CONFLICT DO NOTHING;

INSERT INTO sw_versioni (nome, versione) VALUES
    ('voc', 1),
    ('ana', 1)
ON CONFLICT DO NOTHING;
