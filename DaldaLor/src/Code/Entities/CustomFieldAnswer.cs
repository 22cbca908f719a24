/*
 * A custom field's name and answer, with flags for showing it on the report, saving it to the
 * database and marking it invalid.
 */
namespace DaldaLor.Code.Entities
{
    public class CustomFieldAnswer
    {
        public string FieldName { get; set; }
        public string FieldAnswer { get; set; }

        public bool DisplayOnReport { get; set; }

        public bool SaveToDatabase { get; set; }
        public bool Invalid { get; set; }
    }
}
