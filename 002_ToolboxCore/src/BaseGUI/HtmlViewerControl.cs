using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// The add-in tab EA creates for the HTML viewer; it shows Url in a web browser.
    /// </summary>
    [ComVisible(true)]
    public class HtmlViewerControl : UserControl
    {
        private readonly WebBrowser _browser = new WebBrowser { Dock = DockStyle.Fill };

        public HtmlViewerControl()
        {
            Controls.Add(_browser);
        }

        public string Url { get; set; }

        public void NavigateToUrl()
        {
            _browser.Navigate(Url);
        }
    }
}
