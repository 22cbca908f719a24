namespace PalidinResources.Entities
{
    /// <summary>
    /// Licence record as stored in the history database.
    /// </summary>
    public class ExpirationDate : Models.ExpierationDate
    {
    }
}
