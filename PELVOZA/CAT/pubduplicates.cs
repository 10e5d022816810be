/*
 * Page class whose load handler performs no work on any request.
 */
using System;
using System.Web.UI;

namespace PELVOZA.CAT
{
    public class pubduplicates : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
