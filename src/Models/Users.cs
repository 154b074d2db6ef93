/*
 * Seven properties, each wrapping a private field with no validation; UID is the only int, so
 * DepId and RoleId are strings and must be converted before comparing with int ids such as
 * Department.DepId.
 */
namespace Models
{
    public class Users
    {
        private int uID;

        public int UID
        {
            get { return uID; }
            set { uID = value; }
        }
        private string userName;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// Pwd is stored and returned exactly as given, with no transformation in this class.
        /// </summary>
        private string pwd;

        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; }
        }
        private string trueName;

        public string TrueName
        {
            get { return trueName; }
            set { trueName = value; }
        }
        private string uSex;

        public string USex
        {
            get { return uSex; }
            set { uSex = value; }
        }
          
        private string depId;

        public string DepId
        {
            get { return depId; }
            set { depId = value; }
        }
        private string roleId;

        public string RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
    }
}
