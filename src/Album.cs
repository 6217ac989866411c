namespace CalriVo
{
    /// <summary>
    /// One of the user's albums; the times are UNIX timestamps. On an error reply only errorinfo is set.
    /// </summary>
    public class Album
    {
        public long aid { get; set; }
        public string url { get; set; }
        public long uid { get; set; }
        public string name { get; set; }
        public long create_time { get; set; }
        public long update_time { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public long size { get; set; }
        public int visible { get; set; }
        public int comment_count { get; set; }
        public int type { get; set; }
        public ErrorInfo errorinfo { get; set; }
    }
}
