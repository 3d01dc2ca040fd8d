using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis;

        private void Update()
        {
        }

        public void HandleInput(float value)
        {
            // Rescales 0..1 to -1..1, so 0.75 becomes 0.5.
            CrossPlatformInputManager.SetAxis(axis, (value*2) - 1);
        }
    }
}
