/*
 * Wire shape of one remote call: a method name and an optional parameter.
 */
namespace ELDAVAN
{
    internal class JsonInvoke
    {
        public string Method { get; set; }
        public object Parameter { get; set; }
        public JsonInvoke()
        {

        }
    }
}
