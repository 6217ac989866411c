namespace CalriVo
{
    /// <summary>
    /// The token reply. On an error reply only errorinfo is set.
    /// </summary>
    public class TokenInfo
    {
        public string access_token { get; set; }
        public long expires_in { get; set; }
        public string refresh_token { get; set; }
        public ErrorInfo errorinfo { get; set; }
    }
}
