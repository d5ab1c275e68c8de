/*
 * An interval action whose Update does nothing, so in a Sequence it only delays the next action by
 * its duration.
 */
namespace Actions
{
    /// <summary>
    /// Only waits its duration.
    /// </summary>
    public class Nop : ActionInterval
    {
        public override void Update(float time)
        {
        }

        public static Nop Create(float aDuration)
        {
            Nop ret = new Nop();
            ret.InitWithDuration(aDuration);

            return ret;
        }
    }
}
