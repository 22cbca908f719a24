namespace PalidinResources.Utils
{
    /// <summary>
    /// Results of the update check. A successful check is an available update, and the two
    /// not-found names are one value.
    /// </summary>
    public enum Responses
    {
        OK,
        UPDATE_AVAILABLE = OK,
        UNAUTHORIZED,
        UNNALOWED,
        NOT_FOUND,
        NOTFOUND = NOT_FOUND,
        ERROR,
        TOOMANYREQUESTS,
        INTERNALSERVERERROR
    }
}
