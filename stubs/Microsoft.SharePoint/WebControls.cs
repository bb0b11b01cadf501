// Stand-in for SharePoint: the web controls that the project's markup and code use, as plain
// ASP.NET controls.
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebControls
{
    public class SPGridView : GridView
    {
    }

    /// <summary>A text box for a date as dd.MM.yyyy; DateTime.MinValue stands for no date.</summary>
    public class DateTimeControl : TextBox
    {
        public DateTime SelectedDate
        {
            get
            {
                DateTime datum;
                return DateTime.TryParseExact(Text.Trim(), "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum) ? datum : DateTime.MinValue;
            }
            set
            {
                Text = value == DateTime.MinValue ? string.Empty : value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            }
        }

        public bool IsDateEmpty
        {
            get { return Text.Trim() == string.Empty; }
        }
    }

    /// <summary>A text box for comma-separated accounts, valid when each is in the user directory.</summary>
    public class PeopleEditor : TextBox
    {
        public string CommaSeparatedAccounts
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool IsValid
        {
            get
            {
                foreach (string account in Text.Split(','))
                {
                    if (account.Trim() != string.Empty && SPHost.FindUser(account.Trim()) == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    public class CssRegistration : Control
    {
        /// <summary>Adds the style sheet to the head of the current page once.</summary>
        public static void Register(string name)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
            if (page == null || page.Header == null || page.Items[name] != null)
            {
                return;
            }
            page.Items[name] = true;
            HtmlLink link = new HtmlLink { Href = name };
            link.Attributes["rel"] = "stylesheet";
            page.Header.Controls.Add(link);
        }
    }
}
