/*
 * Base behaviour whose virtual InterruptAnimation does nothing unless overridden.
 */
using UnityEngine;

namespace VideoAnim
{
	public class VideoAnimationInterface : MonoBehaviour {

		public virtual void InterruptAnimation()
		{
			
		}
	}
}
