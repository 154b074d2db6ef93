/*
 * Four field-backed properties with no checks; Enabled is an int rather than a bool, so its
 * allowed values are not enforced here, and DepId is an int unlike the string Users.DepId.
 */
namespace Models
{
    public class Department
    {
        private int depId;

        public int DepId
        {
            get { return depId; }
            set { depId = value; }
        }
        private string depName;

        public string DepName
        {
            get { return depName; }
            set { depName = value; }
        }
        private int enabled;

        public int Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        private int typeId;

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
    }
}
