using System.Windows.Forms;

namespace JaldaFen
{
    // The launcher's main window.
    class MainForm : Form
    {
        public MainForm()
        {
            // Form.Text sets the caption shown in the window's title bar.
            Text = "QuateRex Launcher";
        }
    }
}
