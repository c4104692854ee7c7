using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GIM_site.WebUserControls
{
    public class mod_selCodice : System.Web.UI.UserControl
    {
        protected DropDownList ddlGruppo;
        protected DropDownList ddlCodInterno;
        protected ObjectDataSource odsCodInterno;
        protected ObjectDataSource odsGruppoCod;

        protected void Page_Load(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// evento innescato al cambio di stato
        /// </summary>
        public event EventHandler eh_selVal;

        private void raiseEvent()
        {
            if (this.eh_selVal != null)
            {
                this.eh_selVal(this, new EventArgs());
            }
        }

        /// <summary>
        /// Only a change of code raises eh_selVal; a change of group raises it too, after rebinding
        /// the code list.
        /// </summary>
        protected void ddlCodInterno_SelectedIndexChanged(object sender, EventArgs e)
        {
            raiseEvent();
        }

        /// <summary>
        /// restituisce/imposta valore selezionato
        /// </summary>
        public string selValue
        {
            get
            {
                return ddlCodInterno.SelectedValue;
            }
            set
            {
                // provo a tirare fuori gruppo e poi imposto i valori
                try
                {
                    // The group is taken as the first four characters, and the code list is rebound
                    // for it; a shorter value or one not found in either list is silently ignored.
                    ddlGruppo.SelectedValue = value.Substring(0, 4);
                    ddlCodInterno.DataBind();
                    ddlCodInterno.SelectedValue = value;
                }
                catch
                {
                }
            }
        }

        protected void ddlGruppo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The code list depends on the group, so it must rebind before listeners read
            // selValue.
            ddlCodInterno.DataBind();
            raiseEvent();
        }
    }
}
