// Stand-in for the CnControls on-screen joystick package (outside code that is not served here):
// its axes fall back to Input's.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
    }
}
