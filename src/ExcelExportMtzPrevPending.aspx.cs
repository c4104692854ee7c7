/*
 * Streams a GridView as an Excel download named InterventiProgrammati.xls. On the first GET it
 * turns paging off, builds the data source filter and binds the grid, then writes the grid's
 * rendered HTML as an attachment. grView_DataBound runs during that binding and translates the
 * header texts, so the file carries translated column titles. Postbacks do nothing.
 */
using SteamWare;
using SteamWare.memLayer;
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class ExcelExportMtzPrevPending : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView grView;
    protected System.Web.UI.WebControls.ObjectDataSource ods;

    protected void grView_DataBound(object sender, EventArgs e)
    {
        if ((grView.Rows.Count > 0))
        {
            // Each header cell is expected to hold a LinkButton as its first control. A cell
            // without one throws on the index or cast, and the empty catch leaves its text
            // unchanged.
            foreach (System.Web.UI.WebControls.TableCell item in grView.HeaderRow.Cells)
            {
                try
                {
                    System.Web.UI.WebControls.LinkButton lb = (System.Web.UI.WebControls.LinkButton)item.Controls[0];
                    lb.Text = this.traduci(lb.Text);
                }
                catch
                { }
            }
        }
    }

    public string traduci(object lemma)
    {
        return user_std.UtSn.Traduci(lemma.ToString());
    }

    /// <summary>
    /// This empty override stops ASP.NET from throwing when RenderControl is called on the grid
    /// outside the form's own rendering, as doExport does.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    private void doExport()
    {
        Response.Clear();
        Response.AddHeader("content-disposition", "attachment; filename=InterventiProgrammati.xls");
        Response.Charset = "";
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.ContentType = "application/vnd.xls";
        // The grid is rendered into a string as HTML and sent with an Excel MIME type.
        // Response.End then stops the page so that nothing else is appended to the file.
        System.IO.StringWriter stringWrite = new System.IO.StringWriter();
        System.Web.UI.HtmlTextWriter htmlWrite = new System.Web.UI.HtmlTextWriter(stringWrite);
        this.grView.RenderControl(htmlWrite);
        Response.Write(stringWrite.ToString());
        Response.End();
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            this.aggiornamento();
            this.doExport();
        }
    }

    public void aggiornamento()
    {
        // Paging is off so that the export contains every row, not just the first page.
        this.grView.AllowPaging = false;

        this.checkFixOds();

        this.ods.DataBind();
        this.grView.DataBind();
    }

    private void checkFixOds()
    {
        // The placeholders {0}, {1} and {2} are filled from the data source's filter parameters.
        // The type and machine clauses are appended only when their session keys exist; with
        // neither key set, only the text search applies.
        this.ods.FilterExpression = "( (codImpianto LIKE '%{0}%') OR (nomeImpianto LIKE '%{0}%') OR (codMacchina LIKE '%{0}%') OR (nomeMacchina LIKE '%{0}%') OR (descrizione LIKE '%{0}%') OR (descrPriorita LIKE '%{0}%') OR (descrTipo LIKE '%{0}%') )";
        
        if (ML.isInSessionObject("idxTipo_filt"))
        {
            this.ods.FilterExpression += " AND (idxTipo = {1})";
        }
        if (ML.isInSessionObject("idxMacchina_filt"))
        {
            this.ods.FilterExpression += " AND (idxMacchina = {2})";
        }
    }

   

}
