/*
 * Holds one commission rule's fields and derives from them its numeric type ID, the year and
 * period parts of its effective range, and whether it never expires or uses an external activity.
 */
namespace ecmAPP
{
    /// <summary>
    /// A commission rule (CTCommissionRules) as the rule list holds it. Periods are year * 100 + n;
    /// EffectiveTo is 0 when the rule never expires.
    /// </summary>
    public class ecmCommissionRule
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public ecmContext.RuleType Type { get; set; }
        public int SQLID { get; set; }
        public int ExternalActivityID { get; set; }
        public bool UseSumOfRevenue { get; set; }
        public bool UseSumOfGP { get; set; }
        public bool UseSumOfGPO { get; set; }
        public int PeriodTypeID { get; set; }
        public int CategoryID { get; set; }
        public int EffectiveFrom { get; set; }
        public int EffectiveTo { get; set; }
        public double Hurdle { get; set; }

        public int TypeID { get { return (int)Type; } }
        /// <summary>
        /// Integer division and remainder split year * 100 + n: 202312 gives year 2023 and period
        /// 12.
        /// </summary>
        public int EffectiveFromYear { get { return EffectiveFrom / 100; } }
        public int EffectiveFromPeriod { get { return EffectiveFrom % 100; } }
        public int EffectiveToYear { get { return EffectiveTo / 100; } }
        public int EffectiveToPeriod { get { return EffectiveTo % 100; } }
        /// <summary>
        /// A rule with EffectiveTo 0 also reads as year 0, period 0 from the two properties above,
        /// so check this first.
        /// </summary>
        public bool NeverExpires { get { return EffectiveTo == 0; } }
        /// <summary>
        /// A zero ExternalActivityID means the rule uses no external activity.
        /// </summary>
        public bool UseExernalActivity { get { return ExternalActivityID != 0; } }
    }
}
