using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Webserver.ResultPanes
{
    /// <summary>
    /// The web server module's result view: the screen's title and the data the admin server
    /// answered for it. Vue des résultats du module web.
    /// </summary>
    public class VTWebResultPane : UserControl
    {
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold) };

        private readonly TextBox _content = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
            Font = new Font(FontFamily.GenericMonospace, 9)
        };

        public VTWebResultPane()
        {
            Controls.Add(_content);
            Controls.Add(_title);
        }

        public VTWebServerScreenType ScreenType { get; private set; }

        public string Title => _title.Text;

        public string Content => _content.Text;

        public void Show(VTWebServerScreenType pScreen, string pTitle, string pContent)
        {
            ScreenType = pScreen;
            _title.Text = pTitle;
            _content.Text = pContent;
        }
    }
}
