//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_WebOter_admin_EditChip
{
    protected global::System.Web.UI.WebControls.Label TableTit;
    protected global::System.Web.UI.WebControls.Label DLParentAdminId;
    protected global::System.Web.UI.HtmlControls.HtmlSelect SelectTm;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TxtItemValue;
    protected global::System.Web.UI.WebControls.TextBox TxttmnoMemo;
    protected global::System.Web.UI.WebControls.TextBox TxttmnoValue;
    protected global::System.Web.UI.WebControls.TextBox Txttmwinje;
    protected global::System.Web.UI.WebControls.Button ButData;
}
