/*
 * Builds the About dialog in code: a two-column table shows the image on the left across five
 * rows, and the header, version, name, mail link and url link on the right, above a docked OK
 * button. Clicking a link hands its target to Process.Start.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// About dialog of an add-in: its image, header text and version, and the maintainer's mail
    /// address and the product url as links.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(string title, string headerText, string versionText, string mail1, string name1, Image image, string url)
        {
            Text = title;
            ClientSize = new Size(520, 320);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            var picture = new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(96, 96) };
            layout.Controls.Add(picture, 0, 0);
            layout.SetRowSpan(picture, 5);
            // A maximum width of 380 with height 0 makes a long header wrap at 380 pixels while
            // its height grows freely.
            layout.Controls.Add(new Label { Text = headerText, AutoSize = true, MaximumSize = new Size(380, 0) }, 1, 0);
            layout.Controls.Add(new Label { Text = versionText, AutoSize = true }, 1, 1);
            layout.Controls.Add(new Label { Text = name1, AutoSize = true }, 1, 2);
            layout.Controls.Add(Link(mail1, "mailto:" + mail1), 1, 3);
            layout.Controls.Add(Link(url, url), 1, 4);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // WinForms docks the last-added control first, so the OK button takes the bottom strip
            // and the table fills the rest; in the other order the table would cover the button.
            Controls.Add(layout);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }

        private static LinkLabel Link(string text, string target)
        {
            var link = new LinkLabel { Text = text, AutoSize = true };
            link.LinkClicked += (sender, args) => Process.Start(target);
            return link;
        }
    }
}
