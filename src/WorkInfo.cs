namespace CalriVo
{
    /// <summary>
    /// One entry of the user's work history. The dates are text: year-month, -1 when left blank, or a word for a current job.
    /// </summary>
    public class WorkInfo
    {
        public string company_name { get; set; }
        public string description { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
    }
}
