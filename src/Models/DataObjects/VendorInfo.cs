/*
 * Plain record of a vendor's identity and contact details, with an integer sort position.
 */
namespace PelteVel.PCImage.DataObjects
{
    public class VendorInfo
    {
        public string Id { get; set; }

        public int SortOrder { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public string Email { get; set; }
    }
}
