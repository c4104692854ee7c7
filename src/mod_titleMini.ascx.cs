/*
 * On every load, including postbacks, puts the portableAppName and portableAppVersion app settings
 * into the title label.
 */
using System;
using System.Configuration;
using System.Web.UI;
using SteamWare.memLayer;

/// <summary>
/// mostra intestazione da inserire in pagine end-cliente...
/// </summary>
public class mod_titleMini : UserControl
{
    protected System.Web.UI.WebControls.Label lblTitle;

    /// <summary>
    /// The text goes into b tags as HTML, and a missing setting becomes an empty slot.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // mostro intestazione...
        lblTitle.Text = String.Format("<b>{0} {1}</b>",
                                  ConfigurationManager.AppSettings.Get("portableAppName"),
                                  ConfigurationManager.AppSettings.Get("portableAppVersion"));
    }
}
