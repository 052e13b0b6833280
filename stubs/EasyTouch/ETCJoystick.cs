// Stand-in for EasyTouch Controls' joystick (ETCJoystick).
public class ETCJoystick : ETCBase
{
}
