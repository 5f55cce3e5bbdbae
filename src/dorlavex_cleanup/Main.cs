using System;
using System.Windows.Forms;
using dorlavex_cleanup.Properties;

namespace dorlavex_cleanup
{
    /// <summary>
    /// Window of the clean-up: explains it, starts it and shows its status lines.
    /// </summary>
    public partial class Main : Form, IUpdateStatus
    {
        public Main()
        {
            InitializeComponent();
            labelInfo.Text = Resources.ClickOnStart + Environment.NewLine + Resources.CloseRunningClientApps;
        }

        /// <summary>
        /// Adds a status line to the status box.
        /// </summary>
        public void UpdateStatus(string status)
        {
            textBoxStatus.AppendText(status + Environment.NewLine);
            textBoxStatus.Refresh();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, Resources.Main_buttonStart_Click_, Resources.Main_buttonStart_Click_Cleanup_licensing_components);
            buttonStart.Enabled = false;
            Cursor = Cursors.WaitCursor;
            new LicensingCleanup(this).Run();
            Cursor = Cursors.Default;
            UpdateStatus(Resources.CleanupCompleted);
        }
    }
}
