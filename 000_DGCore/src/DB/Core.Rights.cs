using System;

namespace DG.DB.Utils
{
    public partial class Core
    {
        /// <summary>Right levels on a secured object (CoUserRights.RightLevel); each includes those below it.</summary>
        public enum CO_RIGHTS_ENUM
        {
            plView = 1,
            plSaveW_Approval = 2,
            plSaveWO_Approval = 3
        }

        /// <summary>True when the user ("" for the logged-in user) has at least the right level on the secured object.</summary>
        public static bool HasRights(string securedObjectID, CO_RIGHTS_ENUM right, string userID)
        {
            SQLString sql = new SQLString();
            Results rs;
            sql.Append("SELECT RightLevel FROM CoUserRights WHERE UserID = [@UserID] AND SecuredObjectID = [@SecuredObjectID]");
            sql.addString("@UserID", userID == "" ? DG.Environment.Common.AppUserName : userID);
            sql.addString("@SecuredObjectID", securedObjectID);
            bool has = Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.FieldValueInt("RightLevel") >= (int)right;
            Connection.CloseResults(rs);
            return has;
        }

        /// <summary>Throws when the user ("" for the logged-in user) lacks the right level on the secured object.</summary>
        public static void CheckRights(string securedObjectID, CO_RIGHTS_ENUM right, string userID)
        {
            if (!HasRights(securedObjectID, right, userID))
                throw new UnauthorizedAccessException("You do not have the rights to " + securedObjectID + "!");
        }
    }
}
