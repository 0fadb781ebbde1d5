//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_WebOter_webAwardRecordAdd_Sd
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    protected global::System.Web.UI.WebControls.TextBox TmNoN;
    protected global::System.Web.UI.WebControls.TextBox Ttmwinno;
    protected global::System.Web.UI.WebControls.TextBox Ttmwindate;
    protected global::System.Web.UI.WebControls.TextBox TtmwinName;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.TextBox TextBox3;
    protected global::System.Web.UI.WebControls.Button TmOk;
}
