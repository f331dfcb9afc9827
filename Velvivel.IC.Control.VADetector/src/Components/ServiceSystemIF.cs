/*
 * Base service system whose create returns the system itself and whose destroy and release do
 * nothing.
 */
namespace  Velvivel.IC.Control.VADetector.Components
{

	public abstract class ServiceSystemIF : USBServiceSystemIF
	{

		public virtual MServiceIF create(int serviceID) {
			return this;
		}

		public virtual void destroy(MServiceIF service) {

		}

		public virtual void release() {

		}

	}
}
