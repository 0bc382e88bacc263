/*
 * Pages built on this class check AdminSessionInfo.AdminID during PreInit. When it reads 0, they
 * redirect to sessionend.aspx, which ends the response before base.OnPreInit runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class AdminPageBase : System.Web.UI.Page
{
    protected override void OnPreInit(EventArgs e)
    {
        CheckAdminSession();
        base.OnPreInit(e);
    }

    private void CheckAdminSession()
    {
        if (AdminSessionInfo.AdminID == 0)
        {
            Response.Redirect("sessionend.aspx");
        }
    }
}
