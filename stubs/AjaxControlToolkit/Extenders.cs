// Stand-in for the AJAX control toolkit's extenders (calendar, masked edit, confirm button, popup):
// plain server controls that do their server-side part on the target control; the client-side
// widgets are reduced to a placeholder, a length limit, a confirm() and a show/hide script.
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Base degli extender: il controllo bersaglio (TargetControlID, cercato nel naming container) e il
    /// lavoro fatto su di esso dopo il salvataggio del ViewState, così nulla si accumula tra i postback.
    /// </summary>
    public abstract class ExtenderBase : Control
    {
        [IDReferenceProperty]
        public string TargetControlID { get => (string)ViewState["TargetControlID"] ?? ""; set => ViewState["TargetControlID"] = value; }

        /// <summary>nome dell'oggetto client (il popup lo espone con questo nome)</summary>
        public string BehaviorID { get => (string)ViewState["BehaviorID"] ?? ""; set => ViewState["BehaviorID"] = value; }
        public bool Enabled { get => (bool?)ViewState["Enabled"] ?? true; set => ViewState["Enabled"] = value; }

        protected Control trovaControllo(string id)
        {
            if (string.IsNullOrEmpty(id))
                throw new HttpException(string.Format("{0}: ID del controllo non impostato", ID));
            Control c = (NamingContainer ?? Page).FindControl(id) ?? Page.FindControl(id);
            if (c == null)
                throw new HttpException(string.Format("{0}: controllo '{1}' non trovato", ID, id));
            return c;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Enabled)
                Page.SaveStateComplete += applicaAlBersaglio;
        }

        private void applicaAlBersaglio(object sender, EventArgs e)
        {
            Page.SaveStateComplete -= applicaAlBersaglio;
            Control bersaglio = trovaControllo(TargetControlID);
            if (bersaglio.Visible)
                applica(bersaglio);
        }

        /// <summary>modifica il bersaglio per il solo render corrente (il ViewState è già salvato)</summary>
        protected abstract void applica(Control bersaglio);

        protected static void impostaSeVuoto(Control c, string attributo, string valore)
        {
            IAttributeAccessor a = c as IAttributeAccessor;
            if (a != null && string.IsNullOrEmpty(a.GetAttribute(attributo)))
                a.SetAttribute(attributo, valore);
        }
    }

    /// <summary>data su un TextBox: mostra il formato atteso come placeholder e title</summary>
    public class CalendarExtender : ExtenderBase
    {
        public string Format { get => (string)ViewState["Format"] ?? "d"; set => ViewState["Format"] = value; }

        protected override void applica(Control bersaglio)
        {
            // i formati standard di una lettera ("d") diventano il loro modello ("dd/MM/yyyy")
            string modello = Format.Length == 1
                ? CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(Format[0])[0]
                : Format;
            impostaSeVuoto(bersaglio, "placeholder", modello);
            impostaSeVuoto(bersaglio, "title", modello);
        }
    }

    public enum MaskedEditType { None, Time }

    /// <summary>maschera su un TextBox: MaxLength dalla maschera e placeholder "__:__"</summary>
    public class MaskedEditExtender : ExtenderBase
    {
        public string Mask { get => (string)ViewState["Mask"] ?? ""; set => ViewState["Mask"] = value; }
        public MaskedEditType MaskType { get => (MaskedEditType?)ViewState["MaskType"] ?? MaskedEditType.None; set => ViewState["MaskType"] = value; }

        /// <summary>la maschera scritta per esteso: '_' per ogni carattere da digitare, i separatori così come sono</summary>
        private string mascheraEstesa()
        {
            string m = Mask;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m.Length; i++)
            {
                char c = m[i];
                if (c == '\\' && i + 1 < m.Length)
                    sb.Append(m[++i]);
                else if (c == '{' && sb.Length > 0 && m.IndexOf('}', i) > i)
                {
                    // "9{3}" ripete il carattere precedente fino a 3 volte in tutto
                    int fine = m.IndexOf('}', i);
                    int n = int.Parse(m.Substring(i + 1, fine - i - 1), CultureInfo.InvariantCulture);
                    sb.Append(sb[sb.Length - 1], Math.Max(n - 1, 0));
                    i = fine;
                }
                else
                    sb.Append("9LA$CN?".IndexOf(c) >= 0 ? '_' : c);
            }
            return sb.ToString();
        }

        protected override void applica(Control bersaglio)
        {
            string estesa = mascheraEstesa();
            TextBox txt = bersaglio as TextBox;
            if (txt != null && estesa.Length > 0)
                txt.MaxLength = estesa.Length;
            impostaSeVuoto(bersaglio, "placeholder", estesa);
        }
    }

    /// <summary>chiede conferma (confirm del browser) prima del postback del pulsante bersaglio</summary>
    public class ConfirmButtonExtender : ExtenderBase
    {
        public string ConfirmText { get => (string)ViewState["ConfirmText"] ?? ""; set => ViewState["ConfirmText"] = value; }

        protected override void applica(Control bersaglio)
        {
            // "if (!confirm) return false;" e non "return confirm": il pulsante accoda il proprio script di postback
            string script = "if (!confirm('" + HttpUtility.JavaScriptStringEncode(ConfirmText) + "')) return false;";
            switch (bersaglio)
            {
                case Button b: b.OnClientClick = script + b.OnClientClick; break;
                case LinkButton l: l.OnClientClick = script + l.OnClientClick; break;
                case ImageButton i: i.OnClientClick = script + i.OnClientClick; break;
                case IAttributeAccessor a: a.SetAttribute("onclick", script + a.GetAttribute("onclick")); break;
                default:
                    throw new HttpException(string.Format("{0}: '{1}' non accetta un onclick", ID, TargetControlID));
            }
        }
    }

    /// <summary>
    /// pannello (PopupControlID) nascosto che compare sotto il bersaglio quando lo si clicca o gli si
    /// dà il fuoco; Commit consegna il valore scelto al bersaglio
    /// </summary>
    public class PopupControlExtender : ExtenderBase
    {
        private const string scriptPopup =
            "(function(){var t=document.getElementById('$T'),p=document.getElementById('$P');if(!t||!p)return;" +
            "p.style.display='none';p.style.position='absolute';p.style.zIndex=1000;" +
            "function show(){p.style.display='block';var r=t.getBoundingClientRect(),x=r.left,y=r.bottom;" +
            "p.style.left=(x+window.pageXOffset)+'px';p.style.top=(y+window.pageYOffset)+'px';}" +
            "function hide(){p.style.display='none';}" +
            "t.addEventListener('click',show);t.addEventListener('focus',show);" +
            "document.addEventListener('mousedown',function(e){if(e.target!==t&&!p.contains(e.target))hide();});" +
            "window['$B']={show:show,hide:hide};})();";

        [IDReferenceProperty]
        public string PopupControlID { get => (string)ViewState["PopupControlID"] ?? ""; set => ViewState["PopupControlID"] = value; }

        /// <summary>consegna il valore al bersaglio (Text di un TextBox/Label, Value di un HiddenField)</summary>
        public void Commit(string result)
        {
            Control bersaglio = trovaControllo(TargetControlID);
            if (bersaglio is ITextControl t)
                t.Text = result;
            else if (bersaglio is HiddenField h)
                h.Value = result;
            else
                throw new HttpException(string.Format("{0}: '{1}' non riceve testo", ID, TargetControlID));
        }

        protected override void applica(Control bersaglio)
        {
            Control popup = trovaControllo(PopupControlID);
            string script = scriptPopup.Replace("$T", bersaglio.ClientID).Replace("$P", popup.ClientID)
                .Replace("$B", HttpUtility.JavaScriptStringEncode(BehaviorID.Length > 0 ? BehaviorID : ClientID));
            // con lo ScriptManager lo script arriva anche negli aggiornamenti parziali dell'UpdatePanel
            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.RegisterStartupScript(this, typeof(PopupControlExtender), ClientID, script, true);
            else
                Page.ClientScript.RegisterStartupScript(typeof(PopupControlExtender), ClientID, script, true);
        }
    }
}
