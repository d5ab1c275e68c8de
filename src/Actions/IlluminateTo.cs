/*
 * Fades the target's Light to a goal intensity over the action's duration. The start value is read
 * when the action starts and the difference is kept. Each Update then sets start plus difference
 * times the 0-to-1 progress that ActionInterval.Step passes in.
 */
using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Moves the target's light intensity from its value at start to m_endIlluminate.
    /// </summary>
    public class IlluminateTo : ActionInterval
    {
        protected float m_startIlluminate;
        protected float m_endIlluminate;
        protected float m_deltaIlluminate;

        public IlluminateTo()
        {
        }

        public bool InitWithDuration(float aDuration, float illuminate)
        {
            if (InitWithDuration(aDuration))
            {
                m_endIlluminate = illuminate;
                return true;
            }

            return false;
        }

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);
            
            m_startIlluminate = m_target.GetComponent<Light>().intensity;
            // Example: an intensity of 0.5 at start and a goal of 2 give a difference of 1.5, so
            // at progress 0.4 the light is at 0.5 + 1.5 × 0.4 = 1.1.
            m_deltaIlluminate = m_endIlluminate - m_startIlluminate;
        }
    
        public override void Update(float time)
        {
            m_target.GetComponent<Light>().intensity = m_startIlluminate + m_deltaIlluminate * time;
        }

        public static IlluminateTo Create(float aDuration, float illuminate)
        {
            IlluminateTo ret = new IlluminateTo();
            ret.InitWithDuration(aDuration, illuminate);

            return ret;
        }
    }
}
