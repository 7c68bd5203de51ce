/*
 * Builds the About dialog and the HTML viewer tab and checks what each exposes: the dialog's
 * window title, its text labels and its two link labels, and the repository's report that the
 * viewer tab is open once a document has been shown.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Toolbox.Core.BaseGUI;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// The About dialog and the HTML viewer tab that "more" pages open in.
    /// </summary>
    public class DialogJobTests
    {
        [Fact]
        public void AboutDialogShowsItsTextsAndTheMailAndUrlAsLinks()
        {
            using (var form = new AboutForm("TORDEVIA Toolbox", "Welcome", "Version: 1.0", "maintainer@toolbox.example", "Maintainer", new Bitmap(8, 8), "https://toolbox.example/tordevia"))
            {
                form.Show();
                // Flattens one level of nesting, because the dialog's labels sit inside child
                // containers; the search therefore takes the children of each top-level control.
                var shown = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToList();
                var texts = shown.Select(c => c.Text).ToList();
                Assert.Equal("TORDEVIA Toolbox", form.Text);
                Assert.Contains("Welcome", texts);
                Assert.Contains("Version: 1.0", texts);
                var links = shown.OfType<LinkLabel>().Select(l => l.Text);
                Assert.Equal(new[] { "maintainer@toolbox.example", "https://toolbox.example/tordevia" }, links);
            }
        }

        [Fact]
        public void HtmlViewerTabIsCreatedFromItsClassIdAndKeptOpen()
        {
            var toolbox = new TestToolbox();
            using (var model = new TestModel())
            {
                // The core is connected to this model's repository before the viewer is asked for,
                // and IsTabOpen then reports 1 for the tab name.
                toolbox.Core.EA_Connect(model.Repository);
                toolbox.Core.ViewHtmlDocument("about:blank");
                Assert.Equal(1, model.Repository.IsTabOpen("Toolbox HTML Viewer"));
            }
        }
    }
}
