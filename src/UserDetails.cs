using System.Collections.Generic;

namespace CalriVo
{
    /// <summary>
    /// The user's profile, as Getuserinfo asks for it. On an error reply only errorinfo is set.
    /// </summary>
    public class UserDetails
    {
        public long uid { get; set; }
        public string name { get; set; }
        public int sex { get; set; }
        public int star { get; set; }
        public int zidou { get; set; }
        public int vip { get; set; }
        public string birthday { get; set; }
        public string email_hash { get; set; }
        public string tinyurl { get; set; }
        public string headurl { get; set; }
        public string mainurl { get; set; }
        public HometownLocation hometown_location { get; set; }
        public List<WorkInfo> work_history { get; set; }
        public List<UniversityInfo> university_history { get; set; }
        public ErrorInfo errorinfo { get; set; }
    }
}
