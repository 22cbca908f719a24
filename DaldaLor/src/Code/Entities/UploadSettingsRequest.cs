/*
 * Request holding a named settings payload as a JSON string, with a description and the user and
 * unit IDs as strings.
 */
namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// UploadSettingsRequest
    /// </summary>
    public class UploadSettingsRequest
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string JSON { get; set; }

        public string UserID { get; set; }

        public string UnitID { get; set; }
    }
}
