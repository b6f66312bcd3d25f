/*
 * Adds a two-argument UnifiedQueryString overload to ecmContext, forwarding both values plus an
 * empty string.
 */
namespace ecmAPP {
    public partial class ecmContext {

        private static string UnifiedQueryString(int commissionPeriod, bool usesSoShipments)
        {
            return UnifiedQueryString(commissionPeriod, usesSoShipments, "");
        }
    }
}
