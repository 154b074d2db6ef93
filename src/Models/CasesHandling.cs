/*
 * Mutable record of field-backed properties plus a nested Users object, with Attid and Opid held
 * as ints and Bid as a string.
 */
using System;

namespace Models
{
    public class CasesHandling
    {
        private int attid;

        public int Attid
        {
            get { return attid; }
            set { attid = value; }
        }
        private string bid;

        public string Bid
        {
            get { return bid; }
            set { bid = value; }
        }
        private int cstate;

        public int Cstate
        {
            get { return cstate; }
            set { cstate = value; }
        }
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private int opid;

        public int Opid
        {
            get { return opid; }
            set { opid = value; }
        }
        private DateTime optime;

        public DateTime Optime
        {
            get { return optime; }
            set { optime = value; }
        }
        private Users user;

        public Users User
        {
            get { return user; }
            set { user = value; }
        }

        /// <summary>
        /// Creating an empty Users here makes User non-null on every new instance, so callers can
        /// set members such as User.UserName without a null check; it stays non-null only until
        /// someone assigns null to User.
        /// </summary>
        public CasesHandling()
        {
            User = new Users();
        }
    }
}
