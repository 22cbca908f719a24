namespace Engine.SDK.Helpers.Comm
{
  /// <summary>
  /// Defines a method that handles inside events from the SDK to the client application.
  /// </summary>
  /// <param name="propertyName">The property name.</param>
  /// <param name="value">The property value.</param>
  public delegate void PropertyChangedHandler(string propertyName, object value);
}
