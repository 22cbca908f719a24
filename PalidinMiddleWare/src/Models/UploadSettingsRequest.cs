/*
 * Settings upload request: a named, described JSON string tagged with user and unit id strings.
 */
namespace PalidinMiddleWare.Models
{
    public class UploadSettingsRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string JSON { get; set; }
        public string UserID { get; set; }
        public string UnitID { get; set; }

    }
}
