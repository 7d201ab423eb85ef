using System;
using System.Windows.Forms;
using ElbeNex;
using Registration;
using RegistrationDialogs;
using Xunit;

namespace Tests.ElbeNex
{
    [Collection("ElbeNex")]
    public class NavigationTests
    {
        // The host's start: the licence stand-in refuses, so the licence prompt comes up (answered
        // No), the copy stays unregistered with tabs 6 to 10 off, and the first page opens.
        [Fact]
        public void StartRefusesTheLicenceAndOpensTheFirstPage()
        {
            Mainf mainf = new Mainf();
            using (Form host = Ui.Host(mainf))
            {
                Timer answer = Ui.Answer<Form>(DialogResult.No);
                mainf.InitializeZalvoTra();
                Assert.False(answer.Enabled);
                answer.Dispose();
                Assert.False(RegistrationState.Registered);
                Assert.False(Ui.Get<Control>(mainf, "tabButton6").Enabled);
                Assert.Equal(1, Ui.Get<int>(mainf, "currentPage"));
                Assert.True(Ui.Get<ComboBox>(mainf, "modeComboBox").Items.Count > 1);
            }
        }

        // ShowPage is what a tab click runs (the tabs' page numbers sit in hidden Tag strings).
        [Fact]
        public void ShowPageShowsOnlyTheChosenPage()
        {
            RegistrationState.Registered = false;
            Mainf mainf = new Mainf();
            using (Form host = Ui.Host(mainf))
            {
                Ui.Call(mainf, "ShowPage", 2, false, false);
                Assert.True(Ui.Get<Control>(mainf, "step2Control").Visible);
                Assert.False(Ui.Get<Control>(mainf, "step1Control").Visible);
                Assert.Equal(2, Ui.Get<int>(mainf, "currentPage"));

                // The leak search loads the leak history afresh and opens the leak view on it.
                Mainf.LHfile = null;
                Imaging2.Catalog.Current.LeakView.RecordGrid.Rows.Add("stale");
                Timer answer = Ui.Answer<RecordExport.RecordListForm>(DialogResult.OK);
                Ui.Call(mainf, "ShowPage", 4, false, false);
                Assert.False(answer.Enabled);
                answer.Dispose();
                Assert.Equal(0, Imaging2.Catalog.Current.LeakView.RecordGrid.Rows.Count);
                Assert.True(Ui.Get<Control>(mainf, "stepPanel").Visible);
                Assert.False(Ui.Get<Control>(mainf, "step2Control").Visible);
                Assert.Equal(4, Ui.Get<int>(mainf, "currentPage"));
            }
        }

        [Fact]
        public void PagesAboveFiveAskUnregisteredUsersToRegister()
        {
            RegistrationState.Registered = false;
            Mainf mainf = new Mainf();
            using (Form host = Ui.Host(mainf))
            {
                Ui.Call(mainf, "ShowPage", 3, false, false);
                Timer answer = Ui.Answer<RegisterForm>(DialogResult.Cancel);
                Ui.Call(mainf, "ShowPage", 9, false, false);
                answer.Dispose();
                Assert.Equal(3, Ui.Get<int>(mainf, "currentPage"));
                Assert.False(Ui.Get<Control>(mainf, "statTableView").Visible);
            }
        }

        [Fact]
        public void RegisteredUsersReachThePersonalTable()
        {
            RegistrationState.Registered = true;
            try
            {
                Mainf mainf = new Mainf();
                using (Form host = Ui.Host(mainf))
                {
                    Ui.Call(mainf, "SynchCheckBox");
                    Assert.True(Ui.Get<Control>(mainf, "tabButton9").Enabled);
                    Ui.Call(mainf, "ShowPage", 9, false, false);
                    Assert.True(Ui.Get<Control>(mainf, "statTableView").Visible);
                    Assert.True(Ui.Get<bool>(mainf, "PersonalTablePanelIsRun"));
                }
            }
            finally { RegistrationState.Registered = false; }
        }
    }
}
