/*
 * Shows a caption label and marks one anchor in a tool bar. The host sets GameCaption and
 * ItmeChooseName, then Page_Load copies the caption into LabGameCaption and gives the anchor with
 * that ID the class ClickChipChooseClose. ItmeChoose lets the host set any class on a named anchor
 * directly.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class adminZ_MWebOter_WebSetup_Pl_MenuToolsBar : System.Web.UI.UserControl
{
    /// <summary>
    /// Plain fields with no view state, so the host must assign them on every request before this
    /// control's Load runs.
    /// </summary>
    private string mGameCaption;
    private string mItmeChooseName;

    public string GameCaption
    {
        get { return mGameCaption; }
        set { mGameCaption = value; }
    }
    public string ItmeChooseName
    {
        get { return mItmeChooseName; }
        set { mItmeChooseName = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        LabGameCaption.Text = mGameCaption;
        if (!String.IsNullOrEmpty(mItmeChooseName))
        {
            HtmlAnchor vTableTagA = (HtmlAnchor)FindControl(mItmeChooseName);
            if (vTableTagA != null)
            {
                vTableTagA.Attributes.Add("class", "ClickChipChooseClose");
            }
        }
    }

    public void ItmeChoose(string vItemName,string vItemValue)
    {
        // An ID with no matching control gives null here, and the next line then throws
        // NullReferenceException.
        HtmlAnchor vTableTagA = (HtmlAnchor)FindControl(vItemName);
        vTableTagA.Attributes.Add("class", vItemValue);
    }
}
