//------------------------------------------------------------------------------
// The controls of the markup that the code-behind names.
//------------------------------------------------------------------------------

public partial class adminZ_MWebOter_WebSetup_Pl_MenuToolsBar
{
    protected global::System.Web.UI.WebControls.Label LabGameCaption;
}
