/*
 * Groups an alert's type with its result and description strings.
 */
namespace DaldaLor.Code.NewModels
{
    public class AlertsResultModel
    {
        public string Result { get; set; }
        public string Description { get; set; }
        public string AlertType { get; set; }
    }
}
