/*
 * Runs the docked VideoPlayer with fixed ids: one on form load, and a different one each time Test
 * is clicked.
 */
using System;
using System.Windows.Forms;

namespace CalleDor._5
{
    public partial class FrmVideoTest : Form
    {

        public FrmVideoTest()
        {
            // Set before InitializeComponent, so it already holds true when the VideoPlayer
            // control is constructed.
            DesignTimeGuard.bIsPro = true;
            InitializeComponent();
            
        }

        private void FrmVideoTest_Load(object sender, EventArgs e)
        {
            string id = "Play-20100504-12-93193343-INT-1";
            string language = "English";
            vlcPlayer.InitVlcPlayer(id, language, false);
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            string id = "Play-20100504-11-93117839-INT-1";
            string language = "English";
            vlcPlayer.InitVlcPlayer(id, language, false);
        }
    }
}
