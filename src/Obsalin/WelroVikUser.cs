using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Obsalin
{
    public class WelroVikUser
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WelroVikUserData userData;

        public WelroVikUserData data
        {
            get { return userData; }
            set { userData = value; }
        }
    }
}
