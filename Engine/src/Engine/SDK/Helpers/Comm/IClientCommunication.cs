namespace Engine.SDK.Helpers.Comm
{
  using Engine.SDK.Interfaces;

  /// <summary>
  /// Defines the way client applications communicate with the SDK.
  /// </summary>
  public interface IClientCommunication
  {
    /// <summary>
    /// Occurs when an event was received by the client.
    /// </summary>
    event EventDataHandler EngineEventReceived;

    /// <summary>
    /// Occurs when a property has changed inside the Engine.SDK.
    /// </summary>
    event PropertyChangedHandler EnginePropertyChanged;

    /// <summary>
    /// Initializes the client with the specified endpoint (i.e. URL etc..)
    /// </summary>
    /// <param name="endpoint">Endpoint Address.</param>
    void Initialize(string endpoint);

    /// <summary>
    /// Call a command registered to the Engine library. Call Methods class *Method Name* Property to get a list of Commands.
    /// No Args.
    /// </summary>
    /// <param name="methodName">Command Name. see <see cref="Methods"/> for a list of commands</param>
    void CallMethod(string methodName);

    /// <summary>
    /// Call a command registered to the Engine library. Call Methods class *Method Name* Property to get a list of Commands.
    /// 1 Arg.
    /// </summary>
    /// <param name="methodName">Command Name. see <see cref="Methods"/> for a list of commands</param>
    /// <param name="arg">Optional argument of type object to pass to the SDK commmand.</param>
    void CallMethod(string methodName, object arg);

    /// <summary>
    /// Call a command registered to the Engine library. Call Methods class *Method Name* Property to get a list of Commands.
    /// N Number of Args.
    /// </summary>
    /// <param name="methodName">Command Name. see <see cref="Methods"/> for a list of commands</param>
    /// <param name="args">Optional arguments of type object to pass to the SDK commmand.</param>
    void CallMethod(string methodName, object[] args);
  }
}
