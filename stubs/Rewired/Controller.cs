// Stand-in for the Rewired input library: joysticks (none is attached here). Not Rewired's code.
namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

    public class Joystick
    {
        public bool supportsVibration;
        public void SetVibration(float leftMotorValue, float rightMotorValue) { }
    }
}
