namespace CalriVo
{
    /// <summary>
    /// One name=value pair of a request's query. An enum gives its member name, and a string array
    /// its items joined with commas.
    /// </summary>
    public class QueryParameter
    {
        public QueryParameter(string name, object value)
        {
            Name = name;
            Value = value is string[] items ? string.Join(",", items) : value?.ToString();
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
