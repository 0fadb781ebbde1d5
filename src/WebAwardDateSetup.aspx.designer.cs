//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_WebOter_WebAwardDateSetup
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton CmdCancel;
    protected global::System.Web.UI.WebControls.TextBox Ttmwinno;
    protected global::System.Web.UI.WebControls.TextBox TtmwinName;
    protected global::System.Web.UI.WebControls.TextBox Ttmwinstart;
    protected global::System.Web.UI.WebControls.TextBox Ttmwinend;
    protected global::System.Web.UI.WebControls.TextBox Ttmwindate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwinstartTH;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwinstartTM;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwinendTH;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwinendTM;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwindateTH;
    protected global::System.Web.UI.HtmlControls.HtmlInputText TtmwindateTM;
    protected global::System.Web.UI.WebControls.Button ButData;
}
