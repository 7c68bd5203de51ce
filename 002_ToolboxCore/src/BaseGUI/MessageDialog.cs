/*
 * Error dialog: a bold label at the top holds the short message, a read-only scrolling text box
 * below it holds the full text, and an OK button sits at the bottom. Title, ErrorMessageShort and
 * ErrorMessage read and write the caption and those two controls' text directly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Toolbox.Core.BaseGUI
{
    /// <summary>
    /// Modal error dialog: a short message above the full error text.
    /// </summary>
    public class MessageDialog : Form
    {
        private readonly Label _shortLabel = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly TextBox _messageBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public MessageDialog()
        {
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The order matters because the last-added control is docked first: the button takes
            // the bottom, the label the top, and the text box fills the space between them.
            Controls.Add(_messageBox);
            Controls.Add(_shortLabel);
            Controls.Add(okButton);
            AcceptButton = okButton;
            ClientSize = new Size(480, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        public string ErrorMessageShort
        {
            get => _shortLabel.Text;
            set => _shortLabel.Text = value;
        }

        public string ErrorMessage
        {
            get => _messageBox.Text;
            set => _messageBox.Text = value;
        }
    }
}
