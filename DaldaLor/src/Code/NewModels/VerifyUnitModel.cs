/*
 * Holds a unit's ID, its selected engine and engine key, a message string and an int NewUnit
 * value.
 */
namespace DaldaLor.Code.NewModels
{
    public class VerifyUnitModel
    {
        public string SelectedEngine { get; set; }

        public string UnitId { get; set; }

        public string DocEngineKey { get; set; }

        public string UnitMessage { get; set; }

        public int NewUnit { get; set; }
    }
}
