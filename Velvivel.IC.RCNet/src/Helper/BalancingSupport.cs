/*
 * Holds one balancing flag behind a private lock, so that threads reading and writing it see a
 * consistent value.
 */
namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Thread safe holder of the balancing state
    /// </summary>
    public class BalancingSupport
    {
        private bool balancing;
        private object lockObject = new object();

        public BalancingSupport()
        {
        }

        public BalancingSupport(BalancingSupport balancingSupport)
        {
            CopyFrom(balancingSupport);
        }

        public bool Balancing
        {
            get
            {
                lock (lockObject)
                {
                    return balancing;
                }
            }
            set
            {
                lock (lockObject)
                {
                    balancing = value;
                }
            }
        }

        /// <summary>
        /// Reads the source under the source's lock, then writes under this instance's lock, one
        /// lock at a time. A null source throws.
        /// </summary>
        public void CopyFrom(BalancingSupport balancingSupport)
        {
            Balancing = balancingSupport.Balancing;
        }
    }
}
