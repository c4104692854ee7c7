/*
 * Page class named test that only declares the mod_periodoAnalisi control field; its Page_Load is
 * empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class test : System.Web.UI.Page
{

    protected mod_periodoAnalisi mod_periodoAnalisi1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
