/*
 * Holds one record's values as sixteen field-backed properties with no validation or logic, so
 * callers fill and read it directly. Unset members keep language defaults: zero for the int
 * members, null for the strings, and DateTime.MinValue for the three time members, so a MinValue
 * time means the value was never assigned on this instance.
 */
using System;

namespace Models
{
    public class BCaseInfo
    {
        private string bId;

        public string BId
        {
            get { return bId; }
            set { bId = value; }
        }
        private string lwunit;

        public string Lwunit
        {
            get { return lwunit; }
            set { lwunit = value; }
        }
        private string filename;

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }
        /// <summary>
        /// Whereaboutldirection is spelled this way in the public property name, so any code or
        /// mapping that binds by property name must use exactly this spelling.
        /// </summary>
        private string whereaboutldirection;

        public string Whereaboutldirection
        {
            get { return whereaboutldirection; }
            set { whereaboutldirection = value; }
        }
        private string remark;

        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        private int cstate;

        public int Cstate
        {
            get { return cstate; }
            set { cstate = value; }
        }
        private int submituid;

        public int Submituid
        {
            get { return submituid; }
            set { submituid = value; }
        }
        private DateTime submittime;

        public DateTime Submittime
        {
            get { return submittime; }
            set { submittime = value; }
        }
        /// <summary>
        /// Acceptuid is a string while Submituid and Zbuid are ints, so comparing or copying
        /// between these ids needs an explicit conversion.
        /// </summary>
        private string acceptuid;

        public string Acceptuid
        {
            get { return acceptuid; }
            set { acceptuid = value; }
        }
        private DateTime accepttime;

        public DateTime Accepttime
        {
            get { return accepttime; }
            set { accepttime = value; }
        }
        private string acceptcontent;

        public string Acceptcontent
        {
            get { return acceptcontent; }
            set { acceptcontent = value; }
        }
        private int ctype;

        public int Ctype
        {
            get { return ctype; }
            set { ctype = value; }
        }
        /// <summary>
        /// Depid and Lsdepid are ints, the same type as Department.DepId, whereas Users.DepId is a
        /// string.
        /// </summary>
        private int depid;

        public int Depid
        {
            get { return depid; }
            set { depid = value; }
        }

        private DateTime zbtime;

        public DateTime Zbtime
        {
            get { return zbtime; }
            set { zbtime = value; }
        }
        private int zbuid;

        public int Zbuid
        {
            get { return zbuid; }
            set { zbuid = value; }
        }
        private int lsdepid;

        public int Lsdepid
        {
            get { return lsdepid; }
            set { lsdepid = value; }
        }
    }
}
