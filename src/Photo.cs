namespace CalriVo
{
    /// <summary>
    /// An uploaded photo. On an error reply only errorinfo is set.
    /// </summary>
    public class Photo
    {
        public long pid { get; set; }
        public long aid { get; set; }
        public long uid { get; set; }
        public string src { get; set; }
        public string src_small { get; set; }
        public string src_big { get; set; }
        public string caption { get; set; }
        public ErrorInfo errorinfo { get; set; }
    }
}
