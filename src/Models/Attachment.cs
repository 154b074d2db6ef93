/*
 * Plain mutable record of six field-backed properties with no checks; a new instance has zero for
 * its ints, null for Bid and Filepath, and DateTime.MinValue for Optime until a caller sets them.
 */
using System;

namespace Models
{
    public class Attachment
    {
        private int attId;

        public int AttId
        {
            get { return attId; }
            set { attId = value; }
        }
        /// <summary>
        /// Bid is a string, the same type as BCaseInfo.BId and CasesHandling.Bid, while AttId and
        /// Opid are ints.
        /// </summary>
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
        private string filepath;

        public string Filepath
        {
            get { return filepath; }
            set { filepath = value; }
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
    }
}
