namespace CalriVo
{
    /// <summary>
    /// The reply to CreateAlbum. On an error reply only errorinfo is set.
    /// </summary>
    public class AlbumCreate
    {
        public long aid { get; set; }
        public ErrorInfo errorinfo { get; set; }
    }
}
