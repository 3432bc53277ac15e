namespace Common
{
    public class ComboItemString
    {
        public ComboItemString(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// The combo box shows Value, while Key carries the identifier.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }
    }
}
