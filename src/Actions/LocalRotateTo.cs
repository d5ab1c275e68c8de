/*
 * Turns the target's local z Euler angle to a goal over the action's duration, blending linearly
 * from the angle read when the action starts; x and y are written back unchanged.
 */
using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Turns the target's local z angle from its value at start to m_to.
    /// </summary>
    public class LocalRotateTo : ActionInterval
    {
        protected float m_from;
        protected float m_to;

        public bool InitWithDuration(float aDuration, float angle)
        {
            if (InitWithDuration(aDuration))
            {
                m_to = angle;
                return true;
            }

            return false;
        }

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);
            
            m_from = m_target.transform.localEulerAngles.z;
        }
    
        public override void Update(float time)
        {
            Vector3 angles = m_target.transform.localEulerAngles;
            // The blend does not wrap: from 350 to 10 it turns 340 degrees backwards rather than
            // 20 forwards, and at progress 0.5 the angle is 180.
            angles.z = m_from + (m_to - m_from) * time;
            m_target.transform.localEulerAngles = angles;
        }

        public static LocalRotateTo Create(float aDuration, float angle)
        {
            LocalRotateTo ret = new LocalRotateTo();
            ret.InitWithDuration(aDuration, angle);

            return ret;
        }
    }
}
