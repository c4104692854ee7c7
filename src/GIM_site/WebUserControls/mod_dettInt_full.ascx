<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_dettInt_full" %>
<asp:FormView ID="fvDett" runat="server" DataSourceID="ods" DataKeyNames="numIntMtz" OnDataBound="fvDett_DataBound" OnItemUpdated="fvDett_ItemUpdated" OnModeChanging="fvDett_ModeChanging">
    <EditItemTemplate>
        <table>
            <tr><td><%# traduci("lblNumIntMtz") %></td><td><%# Eval("numIntMtz") %></td></tr>
            <tr><td><%# traduci("lblDataRichiesta") %></td><td><asp:TextBox ID="txtDataRichiesta" runat="server" Text='<%# Bind("dataRichiesta", "{0:dd/MM/yyyy HH:mm:ss}") %>' />
                <asp:RequiredFieldValidator ID="rfvDataRichiesta" runat="server" ControlToValidate="txtDataRichiesta" Text="*" CssClass="warning" /></td></tr>
            <tr><td><%# traduci("lblRichiedente") %></td><td><asp:TextBox ID="txtRichiedente" runat="server" Text='<%# Bind("richiedente") %>' /></td></tr>
            <tr><td><%# traduci("lblMacchina") %></td><td><asp:DropDownList ID="ddlMacchina" runat="server" DataSourceID="odsMacchine" DataTextField="label" DataValueField="value" SelectedValue='<%# Bind("idxMacchina") %>' /></td></tr>
            <tr><td><%# traduci("lblStato") %></td><td><asp:DropDownList ID="ddlStato" runat="server" DataSourceID="odsStati" DataTextField="descrizione" DataValueField="idxStato" SelectedValue='<%# Bind("idxStato") %>' /></td></tr>
            <tr><td><%# traduci("lblPriorita") %></td><td><asp:DropDownList ID="ddlPriorita" runat="server" DataSourceID="odsPriorita" DataTextField="descrizione" DataValueField="idxPriorita" SelectedValue='<%# Bind("idxPriorita") %>' /></td></tr>
            <tr><td><%# traduci("lblTipoGuasto") %></td><td><asp:DropDownList ID="ddlTipo" runat="server" DataSourceID="odsTipo" DataTextField="label" DataValueField="value" SelectedValue='<%# Bind("idxTipo") %>' /></td></tr>
            <tr><td><%# traduci("lblAmbitoGuasto") %></td><td><asp:DropDownList ID="ddlAmbito" runat="server" DataSourceID="odsAmbito" DataTextField="descrizione" DataValueField="idxAmbito" SelectedValue='<%# Bind("idxAmbito") %>' /></td></tr>
            <tr><td><%# traduci("lblDescrizione") %></td><td><asp:TextBox ID="txtDescrizione" runat="server" Columns="80" Text='<%# Bind("descrizione") %>' />
                <asp:RequiredFieldValidator ID="rfvDescrizione" runat="server" ControlToValidate="txtDescrizione" Text="*" CssClass="warning" /></td></tr>
            <tr><td><%# traduci("lblMacchinaFerma") %></td><td><asp:CheckBox ID="chkFermo" runat="server" Checked='<%# Bind("isFermo") %>' />
                <asp:TextBox ID="txtFermaDalle" runat="server" Text='<%# Bind("fermaDalle", "{0:dd/MM/yyyy HH:mm}") %>' /></td></tr>
            <tr><td><%# traduci("lblOperatore") %></td><td><asp:DropDownList ID="ddlOperatore" runat="server" DataSourceID="odsOperatori" DataTextField="cognome" DataValueField="matricola" AppendDataBoundItems="true" SelectedValue='<%# Bind("matrOperatore") %>'><asp:ListItem Value="" /></asp:DropDownList></td></tr>
            <tr><td><%# traduci("lblCausale") %></td><td><asp:DropDownList ID="ddlCausale" runat="server" DataSourceID="odsCausali" DataTextField="descrizione" DataValueField="idxCausale" AppendDataBoundItems="true" SelectedValue='<%# Bind("idxCausale") %>'><asp:ListItem Value="" /></asp:DropDownList></td></tr>
            <tr><td><%# traduci("lblLavoroEseguito") %></td><td><asp:TextBox ID="txtLavoroEseguito" runat="server" Columns="80" Text='<%# Bind("lavoroEseguito") %>' /></td></tr>
            <tr><td><%# traduci("lblInizioLavori") %></td><td><asp:TextBox ID="txtInizioLavori" runat="server" Text='<%# Bind("inizioLavori", "{0:dd/MM/yyyy HH:mm}") %>' /></td></tr>
            <tr><td><%# traduci("lblFineLavori") %></td><td><asp:TextBox ID="txtFineLavori" runat="server" Text='<%# Bind("fineLavori", "{0:dd/MM/yyyy HH:mm}") %>' /></td></tr>
        </table>
        <asp:Button ID="btnUpdate" runat="server" CommandName="Update" Text='<%# traduci("btnSave") %>' />
        <asp:Button ID="btnAnnulla" runat="server" CommandName="Cancel" CausesValidation="false" Text='<%# traduci("btnCancel") %>' />
    </EditItemTemplate>
</asp:FormView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.InterventiMtzTableAdapter" SelectMethod="getDettaglio" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" OnUpdating="ods_Updating">
    <SelectParameters><asp:SessionParameter Name="numIntMtz" SessionField="numIntMtz_sel" Type="Int32" /></SelectParameters>
    <UpdateParameters>
        <asp:Parameter Name="idxCausale" Type="Int32" /><asp:Parameter Name="dataRichiesta" Type="DateTime" /><asp:Parameter Name="fermaDalle" Type="DateTime" />
        <asp:Parameter Name="inizioLavori" Type="DateTime" /><asp:Parameter Name="fineLavori" Type="DateTime" />
    </UpdateParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine" />
<asp:ObjectDataSource ID="odsStati" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagStatiTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsPriorita" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsTipo" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelTipoGuasto" />
<asp:ObjectDataSource ID="odsAmbito" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsOperatori" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagrOperMtzTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsCausali" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagCausaliTableAdapter" SelectMethod="GetData" />
