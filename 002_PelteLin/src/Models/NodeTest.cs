/*
 * Bundles an integer position with a key and sub-key, all set by the only constructor.
 */
namespace PelteLin.Models
{
    public class NodeTest
    {
        public string Key { get; set; }
        public string SubKey { get; set; }
        /// <summary>
        /// A public field rather than a property, stored without any range check.
        /// </summary>
        public int position;

        public NodeTest(int pPosition, string pkey, string pSubkey)
        {
            position = pPosition;
            Key = pkey;
            SubKey = pSubkey;
        }
    }
}
