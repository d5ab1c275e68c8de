/*
 * Variant of IlluminateTo whose end value is a factor applied to the illumination read at start,
 * not an absolute level.
 */
using UnityEngine;

namespace Actions
{
    public class IlluminateBy : IlluminateTo
    {
        public IlluminateBy()
        {
        }

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);

            // Start 0.5 with factor 2 gives a delta of 0.5 × 2 − 0.5 = 0.5.
            m_deltaIlluminate = m_startIlluminate * m_endIlluminate - m_startIlluminate;
        }
	
        public override SingleAction Reverse()
        {
            // The reciprocal factor undoes the change: factor 2 reverses with 0.5.
            return Create(duration, 1 / m_endIlluminate);
        }
	
	    
        protected void Copy(IlluminateBy action)
        {
            base.Copy(action);
            action.InitWithDuration(duration, m_endIlluminate);
        }

        public new static IlluminateBy Create(float aDuration, float illuminate)
        {
            IlluminateBy ret = new IlluminateBy();
            ret.InitWithDuration(aDuration, illuminate);

            return ret;
        }
    }
}
