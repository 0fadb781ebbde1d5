using System;
using System.Configuration;

namespace ASP
{
    /// <summary>
    /// The application class. At start it copies the appSettings of web.config into Application,
    /// where the pages read them.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            foreach (string vKey in ConfigurationManager.AppSettings.AllKeys)
            {
                Application[vKey] = ConfigurationManager.AppSettings[vKey];
            }
        }
    }
}
