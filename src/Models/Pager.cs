/*
 * Carries paging settings, a page size, a page index and a filter string, between callers as plain
 * properties.
 */
namespace Models
{
    public class Pager
    {
        private int pagesize;

        /// <summary>
        /// The setters store any value without checks, and unset fields stay zero, or null for
        /// Where.
        /// </summary>
        public int Pagesize
        {
            get { return pagesize; }
            set { pagesize = value; }
        }
        private string where;

        public string Where
        {
            get { return where; }
            set { where = value; }
        }
        private int pageIndex;

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }
    }
}
