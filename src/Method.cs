namespace CalriVo
{
    /// <summary>
    /// The API methods, sent as the method parameter of restserver.do.
    /// </summary>
    public static class Method
    {
        public const string GetInfo = "users.getInfo";
        public const string GetAlbums = "photos.getAlbums";
        public const string UploadPhoto = "photos.upload";
        public const string CreateAlbum = "photos.createAlbum";
    }
}
