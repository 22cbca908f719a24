using PalidinResources.Models;

namespace PalidinResources.DB
{
    public static class DataAccess
    {
        /// <summary>
        /// The last licence record, or null when there is none or the database can't be opened.
        /// </summary>
        public static ExpierationDate GetLicenseExpiration()
        {
            var record = PalidinMiddleWare.DB.DataAccess.GetLicenseExpiration();
            return record.Id == null ? null : record;
        }
    }
}
