namespace CalriVo
{
    /// <summary>
    /// The user's home town, inside UserDetails.
    /// </summary>
    public class HometownLocation
    {
        public string country { get; set; }
        public string province { get; set; }
        public string city { get; set; }
    }
}
