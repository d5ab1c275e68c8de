/*
 * Shifts the target renderer material's color by a fixed amount over the duration, starting from
 * whatever color it has when the action starts.
 */
using UnityEngine;

namespace Actions
{
    public class TintBy : ActionInterval
    {
        protected Color m_delta;
        protected Color m_from;

        public TintBy()
        {
        }

        public bool InitWithDuration(float aDuration, Color deltaColor)
        {
            if (InitWithDuration(aDuration))
            {
                m_delta = deltaColor;
                return true;
            }

            return false;
        }

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);
            
            m_from = m_target.renderer.material.color;
        }
    
        public override void Update(float time)
        {
			// Example: from (1,0,0,1) with delta (−0.5,0.5,0,0), time 0.5 gives (0.75,0.25,0,1);
			// at time 1 the full delta is applied.
			m_target.renderer.material.color = m_from + m_delta * time;
        }
	
        public override SingleAction Reverse()
        {
            // Negates all four channels, alpha included, so the reverse undoes the shift from the
            // color reached.
            return TintBy.Create(duration, new Color(-m_delta.r, -m_delta.g, -m_delta.b, -m_delta.a));
        }
	    
        protected void Copy(TintBy action)
        {
            base.Copy(action);
            action.InitWithDuration(duration, m_delta); 
        }

        public new static TintBy Create(float aDuration, Color deltaColor)
        {
            TintBy ret = new TintBy();
            ret.InitWithDuration(aDuration, deltaColor);

            return ret;
        }
    }
}
