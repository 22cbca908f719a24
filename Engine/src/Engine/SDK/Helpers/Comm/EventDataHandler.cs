namespace Engine.SDK.Helpers.Comm
{
  /// <summary>
  /// Defines a Event Handler that retreives events from the SDK.
  /// </summary>
  /// <param name="eventName">The event name.</param>
  /// <param name="eventArg">Optional event argument.</param>
  public delegate void EventDataHandler(string eventName, object eventArg);
}
