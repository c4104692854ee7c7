/*
 * Typed ADO.NET data set for the application. Each nested pair of classes describes one database
 * table or view: a DataTable whose columns are declared as name/type pairs, and a DataRow subclass
 * with typed properties. TabellaBase builds the columns in its constructor and plugs a row factory
 * into DataTable, so rows created by NewRow or loaded by an adapter's Fill come back as the
 * matching row class. RigaBase converts between DBNull and null or the type default on every read
 * and write. Row properties reach their columns by name, so each property's string must equal a
 * declared column name; columns without a property are read through the DataRow indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace GIM_data {
    /// <summary>
    /// Riga tipizzata: legge e scrive le colonne per nome; DBNull diventa il default del tipo
    /// (null per stringhe e tipi nullable) e null diventa DBNull.
    /// </summary>
    public abstract class RigaBase : DataRow {
        /// <summary>
        /// Rows are created only through the factory that each table hands to TabellaBase, which is
        /// why every row class keeps its constructor internal.
        /// </summary>
        protected RigaBase(DataRowBuilder builder) : base(builder) { }

        /// <summary>
        /// Reads a column by name. A DBNull cell yields default(T): 0 for int, false for bool,
        /// DateTime.MinValue for DateTime, and null for string or DateTime?. Any other value is
        /// cast directly, so T must match the column's declared type; for example, reading an int
        /// column as long throws InvalidCastException. An unknown column name throws from the
        /// DataRow indexer.
        /// </summary>
        protected T get<T>(string colonna) {
            object val = this[colonna];
            return val == DBNull.Value ? default(T) : (T)val;
        }

        /// <summary>
        /// Writes a column by name. A null value, including a DateTime? with no value (it boxes to
        /// null), is stored as DBNull. Other values are handed to the DataRow indexer unchanged.
        /// </summary>
        protected void set(string colonna, object val) {
            this[colonna] = val ?? DBNull.Value;
        }
    }

    /// <summary>
    /// Tabella tipizzata: dichiara le colonne (coppie nome, tipo), crea righe del tipo TRow,
    /// indicizzatore ed enumeratore tipizzati.
    /// </summary>
    public abstract class TabellaBase<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow {
        /// <summary>
        /// Builds the concrete row class from the DataRowBuilder that DataTable supplies. It is set
        /// once in the constructor and called by NewRowFromBuilder for every new row.
        /// </summary>
        private readonly Func<DataRowBuilder, TRow> _creaRiga;

        /// <summary>
        /// colonne is a flat list of alternating names and Types. For example, ("idxStato",
        /// typeof(int), "descrizione", typeof(string)) creates two columns in that order. The list
        /// must have an even length, with a string in each even slot and a Type in each odd slot;
        /// otherwise the cast or colonne[i + 1] throws. nome becomes the TableName.
        /// </summary>
        protected TabellaBase(string nome, Func<DataRowBuilder, TRow> creaRiga, params object[] colonne) : base(nome) {
            _creaRiga = creaRiga;
            for (int i = 0; i < colonne.Length; i += 2) {
                Columns.Add((string)colonne[i], (Type)colonne[i + 1]);
            }
        }

        /// <summary>
        /// Gets a row by position, cast to TRow. The cast holds because every row this table
        /// creates comes from _creaRiga. An index outside 0..Count-1 throws from the Rows
        /// collection.
        /// </summary>
        public TRow this[int indice] => (TRow)Rows[indice];

        /// <summary>
        /// Counts the rows in the Rows collection, which includes rows marked Deleted until changes
        /// are accepted.
        /// </summary>
        public int Count => Rows.Count;

        /// <summary>
        /// Tells DataTable which row class it produces; this must agree with the type the factory
        /// returns.
        /// </summary>
        protected override Type GetRowType() => typeof(TRow);

        /// <summary>
        /// DataTable calls this whenever it creates a row, both for NewRow and while an adapter
        /// loads results. This is what makes filled rows instances of TRow rather than plain
        /// DataRow.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => _creaRiga(builder);

        /// <summary>
        /// Walks Rows lazily and casts each row to TRow as it is reached, so foreach over the table
        /// yields typed rows without copying them first.
        /// </summary>
        public IEnumerator<TRow> GetEnumerator() {
            foreach (DataRow riga in Rows) {
                yield return (TRow)riga;
            }
        }

        /// <summary>
        /// Non-generic form required by IEnumerable; it delegates to the typed enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// DataSet tipizzato dell'applicazione: tabelle e viste del database (colonne in camelCase).
    /// </summary>
    public partial class DS_applicazione : DataSet {
        /// <summary>
        /// Short aliases for the five column types used in every column list below: int, string,
        /// DateTime, bool and decimal.
        /// </summary>
        static readonly Type I = typeof(int), S = typeof(string), D = typeof(DateTime), B = typeof(bool), N = typeof(decimal);

        #region impianti e macchine

        /// <summary>
        /// Column names and order match the adapter's explicit select list. The query returns
        /// lowercase names, and DataTable's name lookup matches them to these camelCase columns
        /// when only one column fits.
        /// </summary>
        public class AnagImpiantiDataTable : TabellaBase<AnagImpiantiRow> {
            public AnagImpiantiDataTable() : base("AnagImpianti", b => new AnagImpiantiRow(b),
                "idxImpianto", I, "codImpianto", S, "descrizione", S, "tipoImpianto", S, "dataInizio", D, "dataFine", D) { }
        }
        /// <summary>
        /// Typed access covers only the key, code and description; tipoImpianto, dataInizio and
        /// dataFine are read through the indexer.
        /// </summary>
        public class AnagImpiantiRow : RigaBase {
            internal AnagImpiantiRow(DataRowBuilder b) : base(b) { }
            public int idxImpianto { get => get<int>("idxImpianto"); set => set("idxImpianto", value); }
            public string codImpianto { get => get<string>("codImpianto"); set => set("codImpianto", value); }
            public string descrizione { get => get<string>("descrizione"); set => set("descrizione", value); }
        }

        /// <summary>
        /// Filled from a view with select *, so columns are matched by name. Any view column not
        /// declared here is added at fill time as an extra column, under DbDataAdapter's default
        /// MissingSchemaAction.Add.
        /// </summary>
        public class v_macchineDataTable : TabellaBase<v_macchineRow> {
            public v_macchineDataTable() : base("v_macchine", b => new v_macchineRow(b),
                "idxMacchina", I, "idxImpianto", I, "codMacchina", S, "nomeMacchina", S, "modello", S, "matricola", S,
                "anno", I, "idxLocazione", I, "criticita", I, "dataInizio", D, "dataFine", D,
                "codImpianto", S, "descrImpianto", S, "descrLocazione", S) { }
        }
        /// <summary>
        /// The int properties return 0 when the cell is DBNull, because RigaBase.get maps DBNull to
        /// default(int).
        /// </summary>
        public class v_macchineRow : RigaBase {
            internal v_macchineRow(DataRowBuilder b) : base(b) { }
            public int idxMacchina { get => get<int>("idxMacchina"); set => set("idxMacchina", value); }
            public int idxImpianto { get => get<int>("idxImpianto"); set => set("idxImpianto", value); }
            public string codMacchina { get => get<string>("codMacchina"); set => set("codMacchina", value); }
            public string nomeMacchina { get => get<string>("nomeMacchina"); set => set("nomeMacchina", value); }
            public string modello { get => get<string>("modello"); set => set("modello", value); }
            public string matricola { get => get<string>("matricola"); set => set("matricola", value); }
        }

        /// <summary>
        /// Location registry keyed by idxLocazione; the row class has no typed properties, so
        /// callers use column names.
        /// </summary>
        public class AnagLocazioniDataTable : TabellaBase<AnagLocazioniRow> {
            public AnagLocazioniDataTable() : base("AnagLocazioni", b => new AnagLocazioniRow(b),
                "idxLocazione", I, "codLocazione", S, "descrizione", S) { }
        }
        public class AnagLocazioniRow : RigaBase {
            internal AnagLocazioniRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Opening hours per plant and day number. oraInizio and oraFine are strings, not time
        /// values. codImpianto and descrImpianto come from the adapter's join with the plant
        /// registry.
        /// </summary>
        public class AperturaImpiantiDataTable : TabellaBase<AperturaImpiantiRow> {
            public AperturaImpiantiDataTable() : base("AperturaImpianti", b => new AperturaImpiantiRow(b),
                "idxImpianto", I, "giorno", I, "oraInizio", S, "oraFine", S, "codImpianto", S, "descrImpianto", S) { }
        }
        public class AperturaImpiantiRow : RigaBase {
            internal AperturaImpiantiRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Machine families; idxFamMacc is the key that links to Macc2Fam and AnagCausali.
        /// </summary>
        public class AnagFamMacchineDataTable : TabellaBase<AnagFamMacchineRow> {
            public AnagFamMacchineDataTable() : base("AnagFamMacchine", b => new AnagFamMacchineRow(b),
                "idxFamMacc", I, "descrizione", S) { }
        }
        public class AnagFamMacchineRow : RigaBase {
            internal AnagFamMacchineRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Machine-to-family links, with the machine's code and name joined in. The pair
        /// idxMacchina plus idxFamMacc identifies one link.
        /// </summary>
        public class Macc2FamDataTable : TabellaBase<Macc2FamRow> {
            public Macc2FamDataTable() : base("Macc2Fam", b => new Macc2FamRow(b),
                "idxMacchina", I, "idxFamMacc", I, "codMacchina", S, "nomeMacchina", S) { }
        }
        public class Macc2FamRow : RigaBase {
            internal Macc2FamRow(DataRowBuilder b) : base(b) { }
        }

        #endregion

        #region anagrafiche

        /// <summary>
        /// Lookup of request states; stile is a string column read alongside the description.
        /// </summary>
        public class AnagStatiDataTable : TabellaBase<AnagStatiRow> {
            public AnagStatiDataTable() : base("AnagStati", b => new AnagStatiRow(b),
                "idxStato", I, "descrizione", S, "stile", S) { }
        }
        /// <summary>
        /// stile is the only typed property; idxStato and descrizione are read by name.
        /// </summary>
        public class AnagStatiRow : RigaBase {
            internal AnagStatiRow(DataRowBuilder b) : base(b) { }
            public string stile { get => get<string>("stile"); set => set("stile", value); }
        }

        public class AnagPrioritaDataTable : TabellaBase<AnagPrioritaRow> {
            public AnagPrioritaDataTable() : base("AnagPriorita", b => new AnagPrioritaRow(b),
                "idxPriorita", I, "descrizione", S, "stile", S) { }
        }
        /// <summary>
        /// Same shape as AnagStatiRow: only stile is typed.
        /// </summary>
        public class AnagPrioritaRow : RigaBase {
            internal AnagPrioritaRow(DataRowBuilder b) : base(b) { }
            public string stile { get => get<string>("stile"); set => set("stile", value); }
        }

        public class AnagTipoGuastoDataTable : TabellaBase<AnagTipoGuastoRow> {
            public AnagTipoGuastoDataTable() : base("AnagTipoGuasto", b => new AnagTipoGuastoRow(b),
                "idxTipo", I, "descrizione", S) { }
        }
        public class AnagTipoGuastoRow : RigaBase {
            internal AnagTipoGuastoRow(DataRowBuilder b) : base(b) { }
        }

        public class AnagAmbitoGuastoDataTable : TabellaBase<AnagAmbitoGuastoRow> {
            public AnagAmbitoGuastoDataTable() : base("AnagAmbitoGuasto", b => new AnagAmbitoGuastoRow(b),
                "idxAmbito", I, "descrizione", S) { }
        }
        public class AnagAmbitoGuastoRow : RigaBase {
            internal AnagAmbitoGuastoRow(DataRowBuilder b) : base(b) { }
        }

        public class AnagrOperMtzDataTable : TabellaBase<AnagrOperMtzRow> {
            public AnagrOperMtzDataTable() : base("AnagrOperMtz", b => new AnagrOperMtzRow(b),
                "matricola", S, "cognome", S, "nome", S) { }
        }
        public class AnagrOperMtzRow : RigaBase {
            internal AnagrOperMtzRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// attivo is a bool column; idxFamMacc ties each cause to one machine family.
        /// </summary>
        public class AnagCausaliDataTable : TabellaBase<AnagCausaliRow> {
            public AnagCausaliDataTable() : base("AnagCausali", b => new AnagCausaliRow(b),
                "idxCausale", I, "idxFamMacc", I, "descrizione", S, "attivo", B) { }
        }
        public class AnagCausaliRow : RigaBase {
            internal AnagCausaliRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Keyed by the data column; the adapter writes only the date part of a DateTime into it.
        /// </summary>
        public class CalFFDataTable : TabellaBase<CalFFRow> {
            public CalFFDataTable() : base("CalFF", b => new CalFFRow(b), "data", D, "descrizione", S) { }
        }
        public class CalFFRow : RigaBase {
            internal CalFFRow(DataRowBuilder b) : base(b) { }
        }

        public class AnagTipoRisorsaDataTable : TabellaBase<AnagTipoRisorsaRow> {
            public AnagTipoRisorsaDataTable() : base("AnagTipoRisorsa", b => new AnagTipoRisorsaRow(b),
                "idxTipoRisorsa", I, "codTipoRisorsa", S, "um", S, "descrizione", S, "valuta", S) { }
        }
        public class AnagTipoRisorsaRow : RigaBase {
            internal AnagTipoRisorsaRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Valori per i selettori e le liste: value (chiave), label (testo), conditio (gruppo per filtrare).
        /// </summary>
        public class SelettoreDataTable : TabellaBase<SelettoreRow> {
            /// <summary>
            /// All three columns are strings, so numeric keys arrive as text (the adapter casts
            /// them with ::text) and must be parsed by whoever reads the value.
            /// </summary>
            public SelettoreDataTable() : base("Selettore", b => new SelettoreRow(b), "value", S, "label", S, "conditio", S) { }
        }
        public class SelettoreRow : RigaBase {
            internal SelettoreRow(DataRowBuilder b) : base(b) { }
        }

        #endregion

        #region manutenzione programmata

        /// <summary>
        /// numGiorni and numMesi hold the period length; the adapter orders the list by months
        /// first, then days.
        /// </summary>
        public class AnagFrequenzeDataTable : TabellaBase<AnagFrequenzeRow> {
            public AnagFrequenzeDataTable() : base("AnagFrequenze", b => new AnagFrequenzeRow(b),
                "codFrequenza", S, "descrizione", S, "numGiorni", I, "numMesi", I) { }
        }
        public class AnagFrequenzeRow : RigaBase {
            internal AnagFrequenzeRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Schedule definitions per machine. ultimaScadenza is declared here and read by the
        /// adapter, but the adapter's insert and update do not write it.
        /// </summary>
        public class MtzProgrammataDataTable : TabellaBase<MtzProgrammataRow> {
            public MtzProgrammataDataTable() : base("MtzProgrammata", b => new MtzProgrammataRow(b),
                "idxIntPro", I, "idxMacchina", I, "inizio", D, "codFrequenza", S, "cadenza", I, "descrizione", S,
                "idxPriorita", I, "isFermo", B, "idxTipo", I, "ultimaScadenza", D) { }
        }
        /// <summary>
        /// There are no typed properties for idxMacchina or ultimaScadenza; read those two by name.
        /// </summary>
        public class MtzProgrammataRow : RigaBase {
            internal MtzProgrammataRow(DataRowBuilder b) : base(b) { }
            public int idxIntPro { get => get<int>("idxIntPro"); set => set("idxIntPro", value); }
            /// <summary>
            /// A DBNull inizio reads as DateTime.MinValue, not null, because the property type is
            /// non-nullable.
            /// </summary>
            public DateTime inizio { get => get<DateTime>("inizio"); set => set("inizio", value); }
            public string codFrequenza { get => get<string>("codFrequenza"); set => set("codFrequenza", value); }
            public int cadenza { get => get<int>("cadenza"); set => set("cadenza", value); }
            public string descrizione { get => get<string>("descrizione"); set => set("descrizione", value); }
            public int idxPriorita { get => get<int>("idxPriorita"); set => set("idxPriorita", value); }
            public bool isFermo { get => get<bool>("isFermo"); set => set("isFermo", value); }
            public int idxTipo { get => get<int>("idxTipo"); set => set("idxTipo", value); }
        }

        /// <summary>
        /// Expanded view of schedules with descriptions of machine, plant, frequency, priority and
        /// type, plus prossimaScadenza, which the adapter uses as its first sort key.
        /// </summary>
        public class v_mtzProgExpDataTable : TabellaBase<v_mtzProgExpRow> {
            public v_mtzProgExpDataTable() : base("v_mtzProgExp", b => new v_mtzProgExpRow(b),
                "idxIntPro", I, "idxMacchina", I, "codMacchina", S, "nomeMacchina", S, "idxImpianto", I,
                "codImpianto", S, "descrImpianto", S, "inizio", D, "codFrequenza", S, "descrFrequenza", S,
                "cadenza", I, "descrizione", S, "idxPriorita", I, "descrPriorita", S, "isFermo", B,
                "idxTipo", I, "descrTipo", S, "ultimaScadenza", D, "prossimaScadenza", D) { }
        }
        public class v_mtzProgExpRow : RigaBase {
            internal v_mtzProgExpRow(DataRowBuilder b) : base(b) { }
            public int idxIntPro { get => get<int>("idxIntPro"); set => set("idxIntPro", value); }
        }

        /// <summary>
        /// Request rows tied to schedules; the adapter sorts them by dataScadenza, then by machine
        /// code.
        /// </summary>
        public class v_mtzProPendingDataTable : TabellaBase<v_mtzProPendingRow> {
            public v_mtzProPendingDataTable() : base("v_mtzProPending", b => new v_mtzProPendingRow(b),
                "numIntMtz", I, "idxIntPro", I, "dataScadenza", D, "dataRichiesta", D, "idxStato", I, "descrStato", S,
                "idxImpianto", I, "codImpianto", S, "nomeImpianto", S, "idxMacchina", I, "codMacchina", S,
                "nomeMacchina", S, "descrizione", S, "idxPriorita", I, "descrPriorita", S, "idxTipo", I,
                "descrTipo", S, "isFermo", B) { }
        }
        public class v_mtzProPendingRow : RigaBase {
            internal v_mtzProPendingRow(DataRowBuilder b) : base(b) { }
        }

        #endregion

        #region richieste di manutenzione

        /// <summary>
        /// Raw request table. Columns that the adapter writes from nullable arguments or blank
        /// strings hold DBNull when those arguments are null or blank.
        /// </summary>
        public class InterventiMtzDataTable : TabellaBase<InterventiMtzRow> {
            public InterventiMtzDataTable() : base("InterventiMtz", b => new InterventiMtzRow(b),
                "numIntMtz", I, "idxMacchina", I, "idxStato", I, "idxPriorita", I, "idxTipo", I, "idxAmbito", I,
                "idxCausale", I, "descrizione", S, "richiedente", S, "dataRichiesta", D, "isFermo", B,
                "fermaDalle", D, "matrOperatore", S, "dataPresaInCarico", D, "inizioLavori", D, "fineLavori", D,
                "lavoroEseguito", S, "idxIntPro", I, "dataScadenza", D) { }
        }
        /// <summary>
        /// Only idxMacchina and idxStato are typed here; other columns are read by name or through
        /// the v_intervExp row.
        /// </summary>
        public class InterventiMtzRow : RigaBase {
            internal InterventiMtzRow(DataRowBuilder b) : base(b) { }
            public int idxMacchina { get => get<int>("idxMacchina"); set => set("idxMacchina", value); }
            public int idxStato { get => get<int>("idxStato"); set => set("idxStato", value); }
        }

        /// <summary>
        /// Request view with descriptive columns for state, priority, type, scope, cause, operator,
        /// plant and machine. Names follow the view so that select * fills them by name.
        /// </summary>
        public class v_intervExpDataTable : TabellaBase<v_intervExpRow> {
            public v_intervExpDataTable() : base("v_intervExp", b => new v_intervExpRow(b),
                "numIntMtz", I, "idxMacchina", I, "codMacchina", S, "nomeMacchina", S, "idxImpianto", I,
                "codImpianto", S, "descrImpianto", S, "idxStato", I, "descrStato", S, "idxPriorita", I,
                "descrPriorita", S, "idxTipo", I, "descrTipo", S, "idxAmbito", I, "descrAmbito", S,
                "idxCausale", I, "descrCausale", S, "descrizione", S, "richiedente", S, "dataRichiesta", D,
                "isFermo", B, "fermaDalle", D, "matrOperatore", S, "operatore", S, "dataPresaInCarico", D,
                "inizioLavori", D, "fineLavori", D, "lavoroEseguito", S, "idxIntPro", I, "isMtzProg", B,
                "dataScadenza", D) { }
        }
        /// <summary>
        /// Property types differ in how they handle an empty cell. fermaDalle and fineLavori are
        /// DateTime?, so DBNull reads as null, while dataRichiesta is DateTime, so DBNull reads as
        /// DateTime.MinValue.
        /// </summary>
        public class v_intervExpRow : RigaBase {
            internal v_intervExpRow(DataRowBuilder b) : base(b) { }
            public int numIntMtz { get => get<int>("numIntMtz"); set => set("numIntMtz", value); }
            public int idxMacchina { get => get<int>("idxMacchina"); set => set("idxMacchina", value); }
            public string codMacchina { get => get<string>("codMacchina"); set => set("codMacchina", value); }
            public string nomeMacchina { get => get<string>("nomeMacchina"); set => set("nomeMacchina", value); }
            public string codImpianto { get => get<string>("codImpianto"); set => set("codImpianto", value); }
            public string descrImpianto { get => get<string>("descrImpianto"); set => set("descrImpianto", value); }
            public string descrStato { get => get<string>("descrStato"); set => set("descrStato", value); }
            public string descrPriorita { get => get<string>("descrPriorita"); set => set("descrPriorita", value); }
            public string descrTipo { get => get<string>("descrTipo"); set => set("descrTipo", value); }
            public string descrAmbito { get => get<string>("descrAmbito"); set => set("descrAmbito", value); }
            public string descrizione { get => get<string>("descrizione"); set => set("descrizione", value); }
            public string richiedente { get => get<string>("richiedente"); set => set("richiedente", value); }
            public DateTime dataRichiesta { get => get<DateTime>("dataRichiesta"); set => set("dataRichiesta", value); }
            public bool isFermo { get => get<bool>("isFermo"); set => set("isFermo", value); }
            /// <summary>
            /// get&lt;DateTime?&gt; unboxes a stored DateTime into DateTime? and maps DBNull to
            /// null; setting null writes DBNull.
            /// </summary>
            public DateTime? fermaDalle { get => get<DateTime?>("fermaDalle"); set => set("fermaDalle", value); }
            public string operatore { get => get<string>("operatore"); set => set("operatore", value); }
            public DateTime? fineLavori { get => get<DateTime?>("fineLavori"); set => set("fineLavori", value); }
            public string lavoroEseguito { get => get<string>("lavoroEseguito"); set => set("lavoroEseguito", value); }
        }

        /// <summary>
        /// Esportazione piatta: le righe si leggono per colonna (nomi di colonna = intestazioni del CSV).
        /// </summary>
        public class v_allDataDataTable : TabellaBase<v_allDataRow> {
            /// <summary>
            /// oreLavoro and oreFermo are the only decimal columns here besides the others'
            /// strings, dates and flags; their column order is the order in which rows are read.
            /// </summary>
            public v_allDataDataTable() : base("v_allData", b => new v_allDataRow(b),
                "numIntMtz", I, "dataRichiesta", D, "richiedente", S, "codImpianto", S, "descrImpianto", S,
                "codMacchina", S, "nomeMacchina", S, "descrStato", S, "descrPriorita", S, "descrTipo", S,
                "descrAmbito", S, "descrCausale", S, "descrizione", S, "isFermo", B, "fermaDalle", D,
                "matrOperatore", S, "operatore", S, "dataPresaInCarico", D, "inizioLavori", D, "fineLavori", D,
                "lavoroEseguito", S, "oreLavoro", N, "oreFermo", N, "isMtzProg", B, "dataScadenza", D) { }
        }
        /// <summary>
        /// No typed properties; every column is read through the DataRow indexer.
        /// </summary>
        public class v_allDataRow : RigaBase {
            internal v_allDataRow(DataRowBuilder b) : base(b) { }
        }

        #endregion

        #region tag, articoli, magazzino

        /// <summary>
        /// tagCode is the string key. tagCodeOrig can be NULL because the adapter's update stores
        /// blank input as null.
        /// </summary>
        public class AnagTagsDataTable : TabellaBase<AnagTagsRow> {
            public AnagTagsDataTable() : base("AnagTags", b => new AnagTagsRow(b),
                "tagCode", S, "tagClass", S, "descrizione", S, "tagCodeOrig", S) { }
        }
        public class AnagTagsRow : RigaBase {
            internal AnagTagsRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Item registry keyed by idxItem; um is the unit of measure string shown next to
        /// quantities.
        /// </summary>
        public class AnagItemsDataTable : TabellaBase<AnagItemsRow> {
            public AnagItemsDataTable() : base("AnagItems", b => new AnagItemsRow(b),
                "idxItem", I, "codItem", S, "descrizione", S, "um", S) { }
        }
        public class AnagItemsRow : RigaBase {
            internal AnagItemsRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Links items to tags, with the item's code and description and the tag's description
        /// joined in by the adapter.
        /// </summary>
        public class Tag2ItemDataTable : TabellaBase<Tag2ItemRow> {
            public Tag2ItemDataTable() : base("Tag2Item", b => new Tag2ItemRow(b),
                "idxItem", I, "tagCode", S, "codItem", S, "descrItem", S, "descrTag", S) { }
        }
        public class Tag2ItemRow : RigaBase {
            internal Tag2ItemRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Links tags to machines, with the machine's code and name and the tag's description
        /// joined in.
        /// </summary>
        public class Tag2MaccDataTable : TabellaBase<Tag2MaccRow> {
            public Tag2MaccDataTable() : base("Tag2Macc", b => new Tag2MaccRow(b),
                "tagCode", S, "idxMacchina", I, "codMacchina", S, "nomeMacchina", S, "descrTag", S) { }
        }
        public class Tag2MaccRow : RigaBase {
            internal Tag2MaccRow(DataRowBuilder b) : base(b) { }
        }

        /// <summary>
        /// Stock movements: qty is decimal, and each row points to one item through idxItem and to
        /// one request through numIntMtz.
        /// </summary>
        public class MovMagDataTable : TabellaBase<MovMagRow> {
            public MovMagDataTable() : base("MovMag", b => new MovMagRow(b),
                "idxMovMag", I, "idxItem", I, "numIntMtz", I, "qty", N, "dataMov", D, "codItem", S, "descrItem", S, "um", S) { }
        }
        public class MovMagRow : RigaBase {
            internal MovMagRow(DataRowBuilder b) : base(b) { }
        }

        #endregion
    }
}
