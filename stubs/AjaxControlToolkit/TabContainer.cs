// Stand-in for the AJAX control toolkit's tab container and tab panels: a header strip of postback
// links (one per visible panel) over the panels; the active one is shown, the others are rendered hidden
// so that their fields still post back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// A tab container whose header strip is a row of postback links. RaisePostBackEvent sets
    /// ActiveTabIndex, and the new tab appears only after the page re-renders; the toolkit's own
    /// TabContainer switches tabs in the browser without a postback. Hidden panels are still
    /// rendered with display:none, so their fields post back.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class TabContainer : WebControl, IPostBackEventHandler
    {
        public TabContainer() : base(HtmlTextWriterTag.Div)
        {
        }

        public IList<TabPanel> Tabs => Controls.OfType<TabPanel>().ToList();

        public int ActiveTabIndex { get => (int?)ViewState["ActiveTabIndex"] ?? 0; set => ViewState["ActiveTabIndex"] = value; }

        public TabPanel ActiveTab
        {
            get
            {
                IList<TabPanel> tabs = Tabs;
                return ActiveTabIndex >= 0 && ActiveTabIndex < tabs.Count ? tabs[ActiveTabIndex] : null;
            }
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TabPanel t)
                Controls.Add(t);
            else if (!(obj is LiteralControl l) || l.Text.Trim().Length > 0)
                throw new HttpException("TabContainer accetta solo TabPanel");
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int i = int.Parse(eventArgument, CultureInfo.InvariantCulture);
            if (i >= 0 && i < Tabs.Count)
                ActiveTabIndex = i;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            IList<TabPanel> tabs = Tabs;
            // se la scheda attiva è nascosta si mostra la prima visibile
            TabPanel attiva = ActiveTab != null && ActiveTab.Visible ? ActiveTab : tabs.FirstOrDefault(t => t.Visible);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_intestazioni");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                if (!tabs[i].Visible)
                    continue;
                writer.AddAttribute(HtmlTextWriterAttribute.Class, tabs[i] == attiva ? "tab_intestazione tab_attiva" : "tab_intestazione");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                if (tabs[i] != attiva && tabs[i].Enabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href,
                        Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(CultureInfo.InvariantCulture), true));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.WriteEncodedText(tabs[i].HeaderText);
                    writer.RenderEndTag();
                }
                else
                {
                    writer.WriteEncodedText(tabs[i].HeaderText);
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_corpo");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (TabPanel t in tabs)
            {
                if (!t.Visible)
                    continue;
                if (t != attiva)
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                t.RenderControl(writer);
            }
            writer.RenderEndTag();
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class TabPanel : WebControl
    {
        public TabPanel() : base(HtmlTextWriterTag.Div)
        {
        }

        public string HeaderText { get => (string)ViewState["HeaderText"] ?? ""; set => ViewState["HeaderText"] = value; }

        /// <summary>
        /// contenuto della scheda; Single: i controlli dichiarati dentro sono anche campi della pagina
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(TabPanel)), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate { get; set; }

        protected override void OnInit(EventArgs e)
        {
            // istanziato subito, prima del Load della pagina e del caricamento del ViewState
            if (ContentTemplate != null)
                ContentTemplate.InstantiateIn(this);
            base.OnInit(e);
        }
    }
}
