// Stand-in for the Touch Controls Kit plug-in (the on-screen pad and buttons): the pad's axis and
// the buttons' presses come from the host's `pad` and `press` commands.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TouchControlsKit
{
    public class AxisValue { public float value; }

    public class TCKDPad : MonoBehaviour
    {
        public string identifier = "DPad";
        public AxisValue axisX = new AxisValue();
        public void ControlReset() { axisX.value = 0; }
        /// <summary>The pad reads the finger each frame: the axis the host's `pad` holds.</summary>
        void Update() { axisX.value = TCKInput.GetAxis(identifier, "Horizontal"); }
    }

    public class TCKButton : MonoBehaviour
    {
        public string identifier;
        /// <summary>What the button calls when it is pressed (the player's onJumpPRESS and the like).</summary>
        public UnityEvent downEvent = new UnityEvent();
    }

    public static class TCKInput
    {
        static float horizontal;
        static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>The host's `pad X`: the pads' horizontal axis is held at X.</summary>
        public static void SetPad(float x) { horizontal = Mathf.Clamp(x, -1, 1); }
        /// <summary>The host's `press NAME`: the active buttons of that name fire their event and read as down for one frame.</summary>
        public static void Press(string name)
        {
            pressed.Add(name);
            foreach (GameObject go in Engine.AllActive())
                foreach (TCKButton b in go.GetComponents<TCKButton>())
                    if (b.identifier == name && b.isActiveAndEnabled) b.downEvent.Invoke();
        }
        /// <summary>Called once the frame after a press has run.</summary>
        public static void EndFrame() { pressed.Clear(); }
        public static void Reset() { horizontal = 0; pressed.Clear(); }

        public static float GetAxis(string controllerName, string axisName) { return axisName == "Horizontal" ? horizontal : 0; }
        public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
    }
}
