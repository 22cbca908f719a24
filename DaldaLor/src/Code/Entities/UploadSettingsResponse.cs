/*
 * Holds the single ID string returned for uploaded settings.
 */
namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// UploadSettingsResponse
    /// </summary>
    public class UploadSettingsResponse
    {
        public string ID { get; set; }

    }
}
