using System;
using System.Configuration;
using Npgsql;
using GIM_data.DS_applicazioneTableAdapters;

/// <summary>
/// Punto di accesso unico agli adapter dell'applicazione (TA_app.obj.taXxx) e alle versioni del database.
/// Gli adapter non hanno stato (una connessione per chiamata), quindi un'istanza è condivisa da tutti.
/// </summary>
public class TA_app {
    private static readonly Lazy<TA_app> _obj = new Lazy<TA_app>(() => new TA_app());

    public static TA_app obj => _obj.Value;

    public AnagImpiantiTableAdapter taImpianti { get; } = new AnagImpiantiTableAdapter();
    public MacchineTableAdapter taMacchine { get; } = new MacchineTableAdapter();
    public InterventiMtzTableAdapter taInterventiMtz { get; } = new InterventiMtzTableAdapter();
    public AnagStatiTableAdapter taStati { get; } = new AnagStatiTableAdapter();
    public AnagPrioritaTableAdapter taPrior { get; } = new AnagPrioritaTableAdapter();
    public FiltStaTableAdapter taFiltSta { get; } = new FiltStaTableAdapter();
    public FiltImpTableAdapter taFiltImp { get; } = new FiltImpTableAdapter();
    public FiltMacTableAdapter taFiltMac { get; } = new FiltMacTableAdapter();
    public CalFFTableAdapter taCalFF { get; } = new CalFFTableAdapter();
    public AnagCausaliTableAdapter taAnagCau { get; } = new AnagCausaliTableAdapter();
    public Macc2FamTableAdapter taMacc2Fam { get; } = new Macc2FamTableAdapter();
    public MtzProgrammataTableAdapter taMtzPro { get; } = new MtzProgrammataTableAdapter();
    public AnagTagsTableAdapter taAnagTags { get; } = new AnagTagsTableAdapter();
    public Tag2ItemTableAdapter taTag2Item { get; } = new Tag2ItemTableAdapter();
    public Tag2MaccTableAdapter taTag2Macc { get; } = new Tag2MaccTableAdapter();
    public MovMagTableAdapter taMovMag { get; } = new MovMagTableAdapter();
    public v_allDataTableAdapter taAllData { get; } = new v_allDataTableAdapter();

    /// <summary>
    /// Versione installata dello schema dell'app: la massima registrata in app_versione;
    /// -1 se la tabella o il database non esistono o non si raggiungono.
    /// </summary>
    public int appDB_act => leggiVersione("select max(versione) from app_versione");

    /// <summary>
    /// Versione richiesta dello schema dell'app (appSettings appDB_req).
    /// </summary>
    public int appDB_req => leggiSetting("appDB_req");

    /// <summary>
    /// Versioni di vocabolario e anagrafiche registrate dalla libreria in sw_versioni; -1 se mancano.
    /// </summary>
    public int vocDB_act => leggiVersione("select max(versione) from sw_versioni where nome = @p0", "voc");
    public int vocDB_req => leggiSetting("vocDB_req");
    public int anaDB_act => leggiVersione("select max(versione) from sw_versioni where nome = @p0", "ana");
    public int anaDB_req => leggiSetting("anaDB_req");

    private static int leggiVersione(string sql, string nome = null) {
        try {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["AppConnectionString"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn)) {
                if (nome != null) {
                    cmd.Parameters.AddWithValue("p0", nome);
                }
                conn.Open();
                object val = cmd.ExecuteScalar();
                return val == null || val == DBNull.Value ? -1 : Convert.ToInt32(val);
            }
        } catch (Exception) {
            return -1;
        }
    }

    private static int leggiSetting(string chiave) {
        int val;
        return int.TryParse(ConfigurationManager.AppSettings[chiave], out val) ? val : 0;
    }
}

/// <summary>
/// Manutenzione programmata: accodamento come richieste delle scadenze maturate.
/// </summary>
public class mtzProgr {
    private static readonly Lazy<mtzProgr> _obj = new Lazy<mtzProgr>(() => new mtzProgr());

    public static mtzProgr obj => _obj.Value;

    public MtzProgrammataTableAdapter taMtzProg => TA_app.obj.taMtzPro;

    /// <summary>
    /// Per ogni programma crea una richiesta (ambito 7, stato 1) per ogni scadenza non futura non
    /// ancora accodata; la prossima scadenza avanza di frequenza x cadenza. Restituisce quante ne ha create.
    /// </summary>
    public int processaCodaMtzPro() => taMtzProg.sp_accodaMtzPro();
}
