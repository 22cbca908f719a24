/*
 * Pairs a property name with its new value. It does not derive from EventArgs, and both properties
 * stay settable.
 */
namespace Engine.SDK.Args
{
    public class PropertyChangeEventArgs
    {
        public string Property { get; set; }
        public object Value { get; set; }
        
        public PropertyChangeEventArgs() { }

        public PropertyChangeEventArgs(string property, object value)
        {
            Property = property;
            Value = value;
        }
    }
}
