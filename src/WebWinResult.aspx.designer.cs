//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_WebOter_WebWinResult
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
    protected global::System.Web.UI.WebControls.Label ContSumPage;
    protected global::System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected global::System.Web.UI.HtmlControls.HtmlTable TableA;
    protected global::System.Web.UI.HtmlControls.HtmlAnchor CmdAddWinResul;
}
