/*
 * Lets the user pick and edit one test subject and one test operator, each on its own tab with a
 * selector, an editor bound to the selected user, and an Update button. Picking a user loads it
 * into that tab's editor and disables Update. Editor change events enable Update only while the
 * editor's DirtyFlag is true. Update writes the editor's values into the user item, commits them,
 * reloads both selectors and disables the button again.
 */
using System;
using System.Windows.Forms;
using Base;
using UIHelpers;

namespace CydeTec
{
    public partial class SubjectOperatorPane : UserControl
    {
        private CydeTecMain mMainTest;
        public SubjectOperatorPane(CydeTecMain mainTest)
        {
            this.mMainTest = mainTest;
            // Must run before the filter lines below, because the selectors are created here and
            // the properties return null until then.
            InitializeComponent();
            // set up which users will be displayed
            SubjectSelector.DisplayedUsersFilter = UserSelectorControl.UserFilter.FILTER_SUBJECT;
            OperatorSelector.DisplayedUsersFilter = UserSelectorControl.UserFilter.FILTER_OPERATOR;

            // at this point (no database, and no filtered subjectLists
            // the defaults are fine.
            this.editOneSubjectCtrl.UserItem = SubjectSelector.SelectedUser;
            this.editOneOperatorCtrl.UserItem = OperatorSelector.SelectedUser;
            this.buttonUpdateSubject.Enabled = false;
            this.buttonUpdateOperator.Enabled = false;
        }


        private void subjectSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.editOneSubjectCtrl.UserItem = SubjectSelector.SelectedUser;
            this.buttonUpdateSubject.Enabled = false;
        }

        private void operatorSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.editOneOperatorCtrl.UserItem = OperatorSelector.SelectedUser;
            this.buttonUpdateOperator.Enabled = false;
        }

        private void buttonUpdateSubject_Click(object sender, EventArgs e)
        {
            // Copies the edited control values into the user item; without this step the commit
            // below would save the old values.
            this.editOneSubjectCtrl.SetDataFromControls();
            this.editOneSubjectCtrl.UserItem.CommitModifications();
            // Both selectors are reloaded so that each list shows the committed data, whichever
            // tab made the edit.
            this.subjectSelector.Reload();
            this.operatorSelector.Reload();
            this.buttonUpdateSubject.Enabled = false;
        }

        private void buttonUpdateOperator_Click(object sender, EventArgs e)
        {
            this.editOneOperatorCtrl.SetDataFromControls();
            this.editOneOperatorCtrl.UserItem.CommitModifications();
            this.subjectSelector.Reload();
            this.operatorSelector.Reload();
            this.buttonUpdateOperator.Enabled = false;
        }

        public UserSelectorControl SubjectSelector
        {
            get { return (this.subjectSelector); }
        }

        public UserSelectorControl OperatorSelector
        {
            get { return (this.operatorSelector); }
        }

        private void editOneOperatorCtrl_EditOneUserControlChanged(object sender, EditOneUserCtrl.EditOneUserChangedEventArgs e)
        {
            // The editor's DirtyFlag decides the button state, so the button can be disabled again
            // as well as enabled.
            this.buttonUpdateOperator.Enabled = this.editOneOperatorCtrl.DirtyFlag;
        }

        private void editOneSubjectCtrl_EditOneUserControlChanged(object sender, EditOneUserCtrl.EditOneUserChangedEventArgs e)
        {
            this.buttonUpdateSubject.Enabled = this.editOneSubjectCtrl.DirtyFlag;
        }
    }
}
