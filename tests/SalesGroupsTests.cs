/*
 * Drives the sales group, membership and invoice eligibility forms through their controls, then
 * checks both the list contents and the rows written. Rows turns a ListView into a single string,
 * so each list assert compares the visible text. Click order matters on the open form. A group
 * must be selected before it is renamed or deleted, and a member row before its membership is
 * updated or deleted. The eligibility test ends by running the status transition directly, to show
 * that the saved rules decide payable states.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class SalesGroupsTests
    {
        private static string Rows(ListView list)
        {
            // Each item's subitem texts are joined by spaces, and items are joined by "; ". An
            // empty column leaves a trailing space, as in "200501 Issued ", and an empty list
            // gives an empty string.
            return string.Join("; ", list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
        }

        [Fact]
        public void SalesGroupsAddRenameDeleteAGroupAndKeepARepsMembershipsByPeriod()
        {
            TestDb.Reset();
            using (frmSalesGroups form = Ui.New<frmSalesGroups>((Icon)null))
            {
                form.Show();
                ListView groups = Ui.Get<ListView>(form, "listSalesGroups");
                ListView members = Ui.Get<ListView>(form, "listGroupMembers");
                ComboBox memberGroup = Ui.Get<ComboBox>(form, "comboMemberGroup");
                // After reset there is one group with 3 beside it. That count follows memberships
                // and drops to 2 once a rep moves to another group below.
                Assert.Equal("Default 3", Rows(groups));

                // A new group comes with the default eligibility for every invoice type.
                Ui.Get<TextBox>(form, "textGroupName").Text = "Key";
                // The new group takes its name from the text box and must then be selected before
                // the rename can update it.
                Ui.Click(form, "btnAddSalesGroup");
                Program.SelectListEntry("Key", groups);
                Ui.Get<TextBox>(form, "textGroupName").Text = "Key accounts";
                Ui.Click(form, "btnUpdateSalesGroup");
                Assert.Equal("Default 3; Key accounts 0", Rows(groups));
                // GroupID 2 is the group just added, with four rows, one per invoice type, all
                // from 200501.
                Assert.Equal(4, TestDb.Scalar("SELECT COUNT(*) FROM CTInvoiceEligibilities WHERE GroupID = 2 AND EffectiveFrom = 200501 AND EligibilityModeID = 2"));

                Program.SelectListEntry("Default", groups);
                Assert.Equal("The first group cannot be removed!", Ui.Messages(() => Ui.Click(form, "btnDeleteSalesGroup")).Single());

                // Bob Lee is in the default group from the start; from 202612 he is a key account.
                Program.SelectListEntry("Bob Lee", Ui.Get<ListView>(form, "listSalesReps"));
                Assert.Equal("200501 Default", Rows(members));
                // The resulting 202612 shows that item ID 12 of the period combo is combined with
                // the year the form shows.
                Program.SelectDropDownItem(12, Ui.Get<ComboBox>(form, "comboMemberPeriod"));
                Program.SelectDropDownItem(2, memberGroup);
                Ui.Click(form, "btnMemberAdd");
                Assert.Equal("200501 Default; 202612 Key accounts", Rows(members));
                // Moving rep 2's latest membership shifts one count from Default to Key accounts.
                Assert.Equal("Default 2; Key accounts 1", Rows(groups));

                // A group that a membership names is kept.
                Program.SelectListEntry("Key accounts", groups);
                // Ui.Answering replies Yes to the confirmation, and the last message says a member
                // definition still names the group. The group therefore survives until that
                // membership is changed below.
                Assert.Contains("member definition", Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDeleteSalesGroup")).Last());

                // Change the group of that period, then delete it; the last one stays.
                members.Items[1].Selected = true;
                Program.SelectDropDownItem(1, memberGroup);
                // The update changes the selected row's group but keeps its period of 202612.
                Ui.Click(form, "btnMemberUpdate");
                Assert.Equal("200501 Default; 202612 Default", Rows(members));
                members.Items[1].Selected = true;
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnMemberDelete"));
                Assert.Equal("200501 Default", Rows(members));
                members.Items[0].Selected = true;
                // A rep must keep at least one membership row, so deleting the only one is refused
                // with a single message.
                Assert.Equal("You cannot remove the last member definition!", Ui.Messages(() => Ui.Click(form, "btnMemberDelete")).Single());

                Program.SelectListEntry("Key accounts", groups);
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDeleteSalesGroup"));
                Assert.Equal("Default 3", Rows(groups));
                // Deleting the group also deletes its eligibility rows.
                Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTInvoiceEligibilities WHERE GroupID = 2"));

                // Weekly periods: another year for a membership offers that year's weeks.
                TestDb.Exec("UPDATE CTConfig SET FrequencyID = 1");
                ecmConfiguration.Instance.Refresh();
                Program.SelectListEntry("Jane Doe", Ui.Get<ListView>(form, "listSalesReps"));
                // Changing the year refills the member period combo, and its texts must match what
                // PopulatePeriodDropDown gives for 2030.
                Ui.Get<NumericUpDown>(form, "nudMemberYear").Value = 2030;
                ComboBox weeks = new ComboBox();
                ecmContext.PopulatePeriodDropDown(weeks, 2030);
                Assert.Equal(weeks.Items.Cast<object>().Select(w => w.ToString()), Ui.Get<ComboBox>(form, "comboMemberPeriod").Items.Cast<object>().Select(w => w.ToString()));
            }
        }

        [Fact]
        public void InvoiceEligibilityRulesOfAGroupDecideItsRepsPayableStates()
        {
            TestDb.Reset();
            // The new group gets ID 2, which SetSalesGroupMember uses to put rep 2 into it from
            // 202612.
            ecmContext.AddSalesGroup("Key");
            ecmContext.SetSalesGroupMember(2, 2, 202612);     // Bob Lee
            using (frmInvoiceEligibility form = Ui.New<frmInvoiceEligibility>((Icon)null))
            {
                form.Show();
                ListView rules = Ui.Get<ListView>(form, "listEligibility");
                DG.Controls.DGCalc days = Ui.Get<DG.Controls.DGCalc>(form, "dgCalcDays");
                Program.SelectListEntry("Sales", Ui.Get<ListView>(form, "listInvoiceTypes"));
                Program.SelectListEntry("Key", Ui.Get<ListView>(form, "listInvoiceGroups"));
                // The group starts with one default rule, and its empty days column ends the row
                // with a space.
                Assert.Equal("200501 Issued ", Rows(rules));

                // Timely from the current period (202612): days outside 1..365 are refused.
                Program.SelectDropDownItem((int)ecmContext.EligibilityMode.Timely, Ui.Get<ComboBox>(form, "comboEligibility"));
                days.NumericValue = 400;
                // A value of 400 is refused with one message and adds no rule.
                Assert.Equal("Timely mode number of days cannot exceed 365!", Ui.Messages(() => Ui.Click(form, "btnAddEligibility")).Single());
                days.NumericValue = 10;
                Ui.Click(form, "btnAddEligibility");
                // Items[1] is the rule just added, and selecting it lets the update change its
                // days from 10 to 12.
                rules.Items[1].Selected = true;
                days.NumericValue = 12;
                Ui.Click(form, "btnUpdateEligibility");
                Assert.Equal("200501 Issued ; 202612 Timely 12", Rows(rules));

                rules.Items[0].Selected = true;
                // After Yes, the 200501 rule is deleted, which leaves only the Timely rule, and
                // that last rule cannot be removed.
                Ui.Answering(DialogResult.Yes, () => Ui.Click(form, "btnDeleteEligibility"));
                rules.Items[0].Selected = true;
                Assert.Equal("You cannot remove the last eligibility record!", Ui.Messages(() => Ui.Click(form, "btnDeleteEligibility")).Single());
                Assert.Equal("202612 Timely 12", Rows(rules));
            }

            // INV-1005 (Bob Lee, 15 Dec, unpaid) is 17 days old at the cutoff of 1 January: past the
            // Key group's 12 days it expires. Jane Doe's INV-1004 keeps the default group's Issued rule.
            TestDb.Payable(5, 2, 10, ecmContext.CommissionStatus.Unknown);
            TestDb.Payable(4, 1, 10, ecmContext.CommissionStatus.Unknown);
            // Each TestDb.Payable call adds one Unknown payable for the transition to judge.
            // TransitionCommissionStatuses is called by name through Ui.Call.
            Ui.Call(typeof(ecmContext), "TransitionCommissionStatuses", 202612);
            // Trace: 17 days is past the 12-day limit, so the unpaid invoice's payable becomes
            // Expired.
            Assert.Equal((int)ecmContext.CommissionStatus.Expired, TestDb.Scalar("SELECT StateID FROM CTCommissionPayables WHERE InvoiceID = 5"));
            Assert.Equal((int)ecmContext.CommissionStatus.Eligible, TestDb.Scalar("SELECT StateID FROM CTCommissionPayables WHERE InvoiceID = 4"));
        }
    }
}
