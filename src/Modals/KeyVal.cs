/*
 * A string pair; generic.ExecuteSP binds Key as the parameter name and Value as its value.
 */
namespace Modals
{
    public class KeyVal
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public KeyVal(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
