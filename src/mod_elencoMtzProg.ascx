<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_elencoMtzProg" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <asp:HyperLink ID="hlExportExcel" runat="server" />
    <asp:Button ID="btnShowNew" runat="server" OnClick="btnShowNew_Click" CausesValidation="false" />
    <asp:Button ID="btnMassEdit" runat="server" OnClick="btnMassEdit_Click" CausesValidation="false" />
    <asp:Panel ID="pnlMassEdit" runat="server" Visible="false">
        <div><asp:CheckBox ID="chkInizioMtzPro" runat="server" AutoPostBack="true" OnCheckedChanged="chkInizioMtzPro_CheckedChanged" />
            <asp:Panel ID="pnlInizio" runat="server" Visible="false">
                <asp:TextBox ID="txtDataInizio" runat="server" Columns="10" />
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDataInizio" Format="dd/MM/yyyy" />
            </asp:Panel></div>
        <div><asp:CheckBox ID="chkPrior" runat="server" AutoPostBack="true" OnCheckedChanged="chkPrior_CheckedChanged" />
            <asp:Panel ID="pnlPrior" runat="server" Visible="false">
                <asp:DropDownList ID="ddlPrior" runat="server" DataSourceID="odsPrior" DataTextField="descrizione" DataValueField="idxPriorita" OnDataBound="ddlPrior_DataBound" />
            </asp:Panel></div>
        <div><asp:CheckBox ID="chkSetFermo" runat="server" AutoPostBack="true" OnCheckedChanged="chkSetFermo_CheckedChanged" />
            <asp:Panel ID="pnlSetFermo" runat="server" Visible="false"><asp:CheckBox ID="chkImpFermo" runat="server" /></asp:Panel></div>
        <div><asp:CheckBox ID="chkTipoGuasto" runat="server" AutoPostBack="true" OnCheckedChanged="chkTipoGuasto_CheckedChanged" />
            <asp:Panel ID="pnlTipoGuasto" runat="server" Visible="false">
                <asp:DropDownList ID="ddlTipo" runat="server" DataSourceID="odsTipo" DataTextField="descrizione" DataValueField="idxTipo" />
            </asp:Panel></div>
        <div><asp:CheckBox ID="chkFreq" runat="server" AutoPostBack="true" OnCheckedChanged="chkFreq_CheckedChanged" />
            <asp:Panel ID="pnlFreq" runat="server" Visible="false">
                <asp:DropDownList ID="ddlFreq" runat="server" DataSourceID="odsFreq" DataTextField="descrizione" DataValueField="codFrequenza" />
            </asp:Panel></div>
        <div><asp:CheckBox ID="chkCadenza" runat="server" AutoPostBack="true" OnCheckedChanged="chkCadenza_CheckedChanged" />
            <asp:Panel ID="pnlCadenza" runat="server" Visible="false"><asp:TextBox ID="txtCadenza" runat="server" Columns="4" /></asp:Panel></div>
        <div><asp:CheckBox ID="chkDescrMtzPro" runat="server" AutoPostBack="true" OnCheckedChanged="chkDescrMtzPro_CheckedChanged" />
            <asp:Panel ID="pnlDescrMtzPro" runat="server" Visible="false"><asp:TextBox ID="txtDescrizione" runat="server" Columns="60" /></asp:Panel></div>
        <asp:Label ID="lblIstrMtzPrg" runat="server" />
        <asp:Button ID="btnEditConfirm" runat="server" OnClick="btnEditConfirm_Click" CausesValidation="false" Enabled="false" />
        <asp:Button ID="btnEditCancel" runat="server" OnClick="btnEditCancel_Click" CausesValidation="false" Enabled="false" />
    </asp:Panel>
</ContentTemplate></asp:UpdatePanel>
<asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxIntPro" AutoGenerateColumns="false"
        AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowDataBound="grView_RowDataBound"
        OnSelectedIndexChanged="grView_SelectedIndexChanged" OnRowUpdating="grView_RowUpdating" OnPageIndexChanged="grView_PageIndexChanged"
        OnRowDeleted="grView_RowDeleted" OnSorted="grView_Sorted">
        <SelectedRowStyle CssClass="tab_attiva" />
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:CheckBox ID="chkSelAll" runat="server" AutoPostBack="true" OnCheckedChanged="btnSelAll_Click" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lbSel" runat="server" CommandName="Select" CausesValidation="false" Text="&gt;" />
                    <asp:LinkButton ID="lbDel" runat="server" CommandName="Delete" CausesValidation="false" Text="X" Visible='<%# isWritable() %>' />
                    <ajaxToolkit:ConfirmButtonExtender ID="cbeDel" runat="server" TargetControlID="lbDel" ConfirmText='<%# traduci("confermaCancellazione") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="idxIntPro" SortExpression="idxIntPro">
                <ItemTemplate><asp:Label ID="lblidxIntPro" runat="server" Text='<%# Eval("idxIntPro") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" SortExpression="codImpianto" />
            <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" SortExpression="codMacchina" />
            <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
            <asp:TemplateField HeaderText="descrizione" SortExpression="descrizione">
                <ItemTemplate><asp:Label ID="lblDescr" runat="server" Text='<%# trimmaTesto(Eval("descrizione"), 40) %>' ToolTip='<%# Eval("descrizione") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="inizio" HeaderText="inizio" SortExpression="inizio" DataFormatString="{0:d}" />
            <asp:BoundField DataField="descrFrequenza" HeaderText="descrFrequenza" SortExpression="descrFrequenza" />
            <asp:BoundField DataField="cadenza" HeaderText="cadenza" SortExpression="cadenza" />
            <asp:BoundField DataField="descrPriorita" HeaderText="descrPriorita" SortExpression="descrPriorita" />
            <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" SortExpression="descrTipo" />
            <asp:CheckBoxField DataField="isFermo" HeaderText="isFermo" SortExpression="isFermo" />
            <asp:BoundField DataField="prossimaScadenza" HeaderText="prossimaScadenza" SortExpression="prossimaScadenza" DataFormatString="{0:d}" />
        </Columns>
    </asp:GridView>
    <asp:Label ID="lblNumRec" runat="server" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
</ContentTemplate></asp:UpdatePanel>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_mtzProgExpTableAdapter"
    SelectMethod="GetData" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}"
    FilterExpression="( codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR descrizione LIKE '%{0}%' ) AND ({1} = 0 OR idxTipo = {1}) AND ({2} = 0 OR idxImpianto = {2}) AND ({3} = 0 OR idxMacchina = {3})">
    <FilterParameters>
        <asp:SessionParameter Name="cerca" SessionField="valoreCercato" DefaultValue="" ConvertEmptyStringToNull="false" />
        <asp:SessionParameter Name="idxTipo" SessionField="idxTipo_filt" DefaultValue="0" />
        <asp:SessionParameter Name="idxImpianto" SessionField="idxImpianto_filt" DefaultValue="0" />
        <asp:SessionParameter Name="idxMacchina" SessionField="idxMacchina_filt" DefaultValue="0" />
    </FilterParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsPrior" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsTipo" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagTipoGuastoTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsFreq" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagFrequenzeTableAdapter" SelectMethod="GetData" />
