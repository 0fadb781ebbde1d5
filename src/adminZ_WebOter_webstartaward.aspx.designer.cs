//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_WebOter_webstartaward
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    protected global::System.Web.UI.HtmlControls.HtmlTable Table1;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.TextBox TextBox3;
    protected global::System.Web.UI.WebControls.TextBox TmSum;
    protected global::System.Web.UI.WebControls.TextBox TmZmAXa;
    protected global::System.Web.UI.WebControls.TextBox TmZmBXa;
    protected global::System.Web.UI.WebControls.TextBox TmZmCXa;
    protected global::System.Web.UI.WebControls.TextBox TmNoN;
    protected global::System.Web.UI.WebControls.Button TmCancel;
    protected global::System.Web.UI.WebControls.Button TmOk;
}
