<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_dettInt_default" %>
<asp:FormView ID="fvDett" runat="server" DataSourceID="ods" DataKeyNames="numIntMtz" OnDataBound="fvDett_DataBound" OnItemUpdated="fvDett_ItemUpdated" OnModeChanging="fvDett_ModeChanging">
    <ItemTemplate>
        <table>
            <tr><td><%# traduci("lblNumIntMtz") %></td><td><%# Eval("numIntMtz") %> - <%# Eval("dataRichiesta", "{0:dd/MM/yyyy HH:mm}") %> - <%# HttpUtility.HtmlEncode(Eval("richiedente")) %></td></tr>
            <tr><td><%# traduci("lblImpianto") %></td><td><%# HttpUtility.HtmlEncode(Eval("codImpianto")) %> - <%# HttpUtility.HtmlEncode(Eval("descrImpianto")) %></td></tr>
            <tr><td><%# traduci("lblMacchina") %></td><td><%# HttpUtility.HtmlEncode(Eval("codMacchina")) %> - <%# HttpUtility.HtmlEncode(Eval("nomeMacchina")) %></td></tr>
            <tr><td><%# traduci("lblStato") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrStato")) %></td></tr>
            <tr><td><%# traduci("lblPriorita") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrPriorita")) %></td></tr>
            <tr><td><%# traduci("lblTipoGuasto") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrTipo")) %></td></tr>
            <tr><td><%# traduci("lblAmbitoGuasto") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrAmbito")) %></td></tr>
            <tr><td><%# traduci("lblDescrizione") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrizione")) %></td></tr>
            <tr><td><%# traduci("lblMacchinaFerma") %></td><td><%# Eval("fermaDalle", "{0:dd/MM/yyyy HH:mm}") %></td></tr>
            <tr><td><%# traduci("lblPresaInCarico") %></td><td><%# Eval("dataPresaInCarico", "{0:dd/MM/yyyy HH:mm}") %></td></tr>
            <tr><td><%# traduci("lblOperatore") %></td><td><%# HttpUtility.HtmlEncode(Eval("operatore")) %></td></tr>
            <tr><td><%# traduci("lblCausale") %></td><td><%# HttpUtility.HtmlEncode(Eval("descrCausale")) %></td></tr>
            <tr><td><%# traduci("lblLavoroEseguito") %></td><td><%# HttpUtility.HtmlEncode(Eval("lavoroEseguito")) %></td></tr>
            <tr><td><%# traduci("lblInizioLavori") %></td><td><%# Eval("inizioLavori", "{0:dd/MM/yyyy HH:mm}") %></td></tr>
            <tr><td><%# traduci("lblFineLavori") %></td><td><%# Eval("fineLavori", "{0:dd/MM/yyyy HH:mm}") %></td></tr>
        </table>
        <asp:HyperLink ID="hlConsRic" runat="server" NavigateUrl="~/GIM_site/ConsumoRic.aspx" Text='<%# traduci("lnkConsumoRicambi") %>' />
    </ItemTemplate>
    <EditItemTemplate>
        <table>
            <tr><td><%# traduci("lblNumIntMtz") %></td><td><%# Eval("numIntMtz") %> - <%# HttpUtility.HtmlEncode(Eval("codMacchina")) %> <%# HttpUtility.HtmlEncode(Eval("nomeMacchina")) %> - <%# HttpUtility.HtmlEncode(Eval("descrizione")) %></td></tr>
            <tr><td><%# traduci("lblStato") %></td><td><asp:DropDownList ID="ddlStato" runat="server" DataSourceID="odsStati" DataTextField="descrizione" DataValueField="idxStato" SelectedValue='<%# Bind("idxStato") %>' /></td></tr>
            <tr><td><%# traduci("lblOperatore") %></td><td><asp:DropDownList ID="ddlOperatore" runat="server" DataSourceID="odsOperatori" DataTextField="cognome" DataValueField="matricola" AppendDataBoundItems="true" SelectedValue='<%# Bind("matrOperatore") %>'><asp:ListItem Value="" /></asp:DropDownList></td></tr>
            <tr><td><%# traduci("lblCausale") %></td><td><asp:DropDownList ID="ddlCausale" runat="server" DataSourceID="odsCausali" DataTextField="descrizione" DataValueField="idxCausale" AppendDataBoundItems="true" SelectedValue='<%# Bind("idxCausale") %>'><asp:ListItem Value="" /></asp:DropDownList></td></tr>
            <tr><td><%# traduci("lblLavoroEseguito") %></td><td><asp:TextBox ID="txtLavoroEseguito" runat="server" Columns="80" Text='<%# Bind("lavoroEseguito") %>' /></td></tr>
            <tr><td><%# traduci("lblInizioLavori") %></td><td><asp:TextBox ID="txtInizioLavori" runat="server" Text='<%# Bind("inizioLavori", "{0:dd/MM/yyyy HH:mm}") %>' />
                <ajaxToolkit:CalendarExtender ID="ceInizioLavori" runat="server" TargetControlID="txtInizioLavori" Format="dd/MM/yyyy HH:mm" /></td></tr>
            <tr><td><%# traduci("lblFineLavori") %></td><td><asp:TextBox ID="txtFineLavori" runat="server" Text='<%# Bind("fineLavori", "{0:dd/MM/yyyy HH:mm}") %>' />
                <ajaxToolkit:CalendarExtender ID="ceFineLavori" runat="server" TargetControlID="txtFineLavori" Format="dd/MM/yyyy HH:mm" /></td></tr>
        </table>
        <asp:Button ID="btnUpdate" runat="server" CommandName="Update" Text='<%# traduci("btnSave") %>' />
        <asp:Button ID="btnAnnulla" runat="server" CommandName="Cancel" CausesValidation="false" Text='<%# traduci("btnCancel") %>' />
    </EditItemTemplate>
</asp:FormView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.InterventiMtzTableAdapter" SelectMethod="getDettaglio" UpdateMethod="updateCompila" OldValuesParameterFormatString="Original_{0}" OnUpdating="ods_Updating">
    <SelectParameters><asp:SessionParameter Name="numIntMtz" SessionField="numIntMtz_sel" Type="Int32" /></SelectParameters>
    <UpdateParameters>
        <asp:Parameter Name="idxCausale" Type="Int32" /><asp:Parameter Name="inizioLavori" Type="DateTime" /><asp:Parameter Name="fineLavori" Type="DateTime" />
    </UpdateParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsStati" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagStatiTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsOperatori" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagrOperMtzTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsCausali" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagCausaliTableAdapter" SelectMethod="GetData" />
