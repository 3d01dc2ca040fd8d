/*
 * Feeds a UI scrollbar's value into the cross-platform input manager as the named virtual axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    [ExecuteInEditMode]
    public class MobileControlRig : MonoBehaviour
    {
        private void OnEnable()
        {
            CheckEnableControlRig();
        }


        private void Start()
        {
            EventSystem system = FindObjectOfType<EventSystem>();

            // Without an EventSystem, UI controls get no pointer events, so one is created with a
            // standalone input module.
            if (system == null)
            {
                GameObject o = new GameObject("EventSystem");
                o.AddComponent<EventSystem>();
                o.AddComponent<StandaloneInputModule>();
            }
        }


        private void CheckEnableControlRig()
        {
            // Always passes true, so children are never switched off here.
            EnableControlRig(true);
        }


        private void EnableControlRig(bool enabled)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(enabled);
            }
        }
    }
}
