/*
 * Adds HandleErrorAttribute to every MVC action so that unhandled exceptions render an error view.
 */
using System.Web;
using System.Web.Mvc;

namespace EAD_project_4
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
