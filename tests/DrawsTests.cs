using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class DrawsTests
    {
        private static ListViewItem Select(ListView list, string text)
        {
            ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == text);
            item.Selected = true;
            return item;
        }

        [Fact]
        public void ActivityConfigurationKeepsItsRangeLimitsAndDeletesWithItsData()
        {
            TestDb.Reset();
            ecmContext.AddExternalActivity("Demos", "Visits", 202601, 202606);
            ListView list = new ListView();
            ecmContext.PopulateExternalActivityList(list);
            ListViewItem item = list.Items.Cast<ListViewItem>().Single();
            int id = (int)item.Tag;
            Assert.Equal(new[] { "Demos", "Visits", "202601", "202606" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(202606, (int)item.SubItems[3].Tag);

            int min, max;
            ecmContext.ExternalActivityLimits(id, out min, out max);
            Assert.Equal(new[] { 0, 0 }, new[] { min, max });
            Assert.False(ecmContext.ExternalActivityDataEntered());
            ecmContext.AddExternalActivityData(id, 1, new DateTime(2026, 3, 9), 4, 202603);
            ecmContext.AddExternalActivityData(id, 2, new DateTime(2026, 4, 9), 6, 202604);
            ecmContext.ExternalActivityLimits(id, out min, out max);
            Assert.Equal(new[] { 202603, 202604 }, new[] { min, max });
            Assert.True(ecmContext.ExternalActivityDataEntered());

            // Unchanged values go as null and 0, as the tab sends them.
            ecmContext.UpdateExternalActivity(id, null, "Calls", 0, 202612);
            ComboBox combo = new ComboBox();
            ecmContext.PopulateExternalActivityDropDown(combo);
            Assert.Equal(id, ((ecmReference)combo.Items[0]).ID);
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTExternalActivities WHERE Name = 'Demos' AND Units = 'Calls' AND InceptionPeriod = 202601 AND CutOffPeriod = 202612"));

            ecmContext.DeleteExternalActivity(id);
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM CTExternalActivities"));
            Assert.False(ecmContext.ExternalActivityDataEntered());
        }

        [Fact]
        public void ActivityDataEntryAddsAndUpdatesUnitsAndRefusesZero()
        {
            TestDb.Reset();
            ecmContext.AddExternalActivity("Demos", "Visits", 202602, 202603);
            using (Form form = Ui.New<frmActivityDataEntry>((Icon)null))
            {
                form.Show();
                Select(Ui.Get<ListView>(form, "listExternalActivities"), "Demos");
                Select(Ui.Get<ListView>(form, "listSalesReps"), "Bob Lee");
                DateTimePicker date = Ui.Get<DateTimePicker>(form, "dtpEffectiveDate");
                Assert.Equal(new DateTime(2026, 2, 1), date.MinDate);
                Assert.Equal(new DateTime(2026, 3, 31), date.MaxDate);
                TextBox units = Ui.Get<TextBox>(form, "textUnitCount");
                Label selection = Ui.Get<Label>(form, "labelSelection");

                units.Text = "0";
                Assert.Contains("must be a positive integer", Ui.Messages(() => Ui.Click(form, "btnAdd")).Single());
                date.Value = new DateTime(2026, 3, 5);
                units.Text = "5";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnAdd")));
                Assert.EndsWith("Total volume to date: 5", selection.Text);

                ListView entries = Ui.Get<ListView>(form, "listDataEntry");
                entries.Items[0].Selected = true;
                date.Value = new DateTime(2026, 2, 27);
                units.Text = "7";
                Assert.Empty(Ui.Messages(() => Ui.Click(form, "btnUpdate")));
                Assert.EndsWith("Total volume to date: 7", selection.Text);
                Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTExternalActivityData WHERE SalesRepID = 2 AND UnitCount = 7 AND CommissionPeriod = 202602"));
            }
        }
    }
}
