// Stand-in for the CN Controls touch-input package: the axes hold what the host's touches set.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        /// <summary>The host's touch on a virtual stick.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public float horizontalJoyStick_Movement;
        public float verticalJoyStick_Movement;
    }
}
