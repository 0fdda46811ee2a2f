/*
 * Wraps a single WelroVikUserData instance, exposed through the read/write data property.
 */
namespace Obsalin
{
    public class WelroVikUser
    {
        private WelroVikUserData userData;

        public WelroVikUserData data
        {
            get { return userData; }
            set { userData = value; }
        }
    }
}
