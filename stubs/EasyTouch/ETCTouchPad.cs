// Stand-in for EasyTouch Controls' touch pad (ETCTouchPad).
public class ETCTouchPad : ETCBase
{
}
