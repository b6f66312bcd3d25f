using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    /// <summary>frmConfiguration's tabs Sales Splits to Recurring Ad Hocs, through the calls their handlers make.</summary>
    public class ConfigurationBTests
    {
        private static List<int> Tags(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => (int)i.Tag).ToList();
        }

        [Fact]
        public void SalesSplitsAddMembersAndKeepOneRatePerCategoryAndPeriod()
        {
            TestDb.Reset();
            ListView members = new ListView();
            ecmContext.PopulateNewSplitMembersList(members, 1);
            Assert.Equal(new[] { 2, 3 }, Tags(members));     // Lee, Wong; not the leader

            ecmContext.AddSplitForMember(1, 2, 202601);
            Assert.Equal(10, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesSplits WHERE LeaderID = 1 AND MemberID = 2 AND EffectiveFrom = 202601 AND Rate = 0"));
            Assert.Throws<Exception>(() => ecmContext.AddSplitForMember(1, 2, 202602));
            ecmContext.PopulateNewSplitMembersList(members, 1);
            Assert.Equal(new[] { 3 }, Tags(members));

            ecmContext.AddTeamSplitRecord(1, 2, 1, 202607, 0.25);
            Assert.Equal("A split rate for this category and period already exists!",
                         Assert.Throws<Exception>(() => ecmContext.AddTeamSplitRecord(1, 2, 1, 202607, 0.5)).Message);
            ecmContext.UpdateSplitRecord(1, 2, 1, 202607, 0.3);
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesSplits WHERE CategoryID = 1 AND EffectiveFrom = 202607 AND Rate = 0.3"));
            ecmContext.DeleteSplitRecord(1, 2, 1, 202601);
            Assert.Equal(10, TestDb.Scalar("SELECT COUNT(*) FROM CTSalesSplits"));
        }
    }
}
