/*
 * Signed direction enum: Reverse is -1, Toggle 0 and Forward 1.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
