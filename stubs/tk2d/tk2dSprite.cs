// Stand-in for 2D Toolkit's sprite: a tk2dBaseSprite with nothing of its own that the game calls.
public class tk2dSprite : tk2dBaseSprite
{
}
