namespace CalriVo
{
    /// <summary>
    /// An error reply of the service.
    /// </summary>
    public class ErrorInfo
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
