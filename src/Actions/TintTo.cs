/*
 * Fades the target renderer material's color to a fixed color over the duration, from the color
 * read when the action starts.
 */
using UnityEngine;

namespace Actions
{
    public class TintTo : ActionInterval
    {
        protected Color m_from;
        protected Color m_to;

        public TintTo()
        {
        }

        public bool InitWithDuration(float aDuration, Color color)
        {
            if (InitWithDuration(aDuration))
            {
                m_to = color;
                return true;
            }

            return false;
        }

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);
            
            // Captured on each start, so the same end color works whatever color the target has at
            // that moment.
            m_from = m_target.renderer.material.color;
        }
    
        public override void Update(float time)
        {
			// From black (0,0,0,1) to white (1,1,1,1), time 0.5 gives mid grey (0.5,0.5,0.5,1).
			m_target.renderer.material.color = m_from + (m_to - m_from) * time;
        }	
	    
        protected void Copy(TintTo action)
        {
            base.Copy(action);
            action.InitWithDuration(duration, m_to);
        }

        public new static TintTo Create(float aDuration, Color color)
        {
            TintTo ret = new TintTo();
            ret.InitWithDuration(aDuration, color);

            return ret;
        }
    }
}
