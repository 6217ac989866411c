namespace CalriVo
{
    /// <summary>
    /// One entry of the user's university history. The year is text: a year, or -1 when left blank.
    /// </summary>
    public class UniversityInfo
    {
        public string name { get; set; }
        public string year { get; set; }
        public string department { get; set; }
    }
}
