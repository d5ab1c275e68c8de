/*
 * Interpolates a float property, found by name on an invoker object, linearly between two values
 * over the action's duration.
 */
using UnityEngine;

namespace Actions 
{
    public class FloatAction : PropertyAction<float>
    {
        protected float m_delta;
        
        public FloatAction()
        {
        }
        
        public override bool InitWithDuration(string propertyName, object invoker, float aDuration, float from, float to)
        {
            if (base.InitWithDuration(propertyName, invoker, aDuration, from, to))
            {
                // Computed once here; e.g. from 2 to 10 gives 8, and Update at time 0.25 writes 2
                // + 8 × 0.25 = 4.
                m_delta = m_to - m_from;
                
                return true;
            }
            
            return false;
        }
        
        public override void Update(float time)
        {
            value = m_from + m_delta * time;
        }
        
        /// <summary>
        /// Swaps the end points, so the reverse of 2→10 runs 10→2 on the same property and invoker
        /// with the same duration.
        /// </summary>
        public override SingleAction Reverse()
        {
            return Create(m_propertyName, m_invoker, duration, m_to, m_from);
        }
        
        protected void Copy(FloatAction action)
        {
            base.Copy(action);
            action.InitWithDuration(m_propertyName, m_invoker, duration, m_from, m_to);
        }

        public new static FloatAction Create(string propertyName, object invoker, float aDuration, float from, float to)
        {
            FloatAction ret = new FloatAction();
            ret.InitWithDuration(propertyName, invoker, aDuration, from, to);

            return ret;
        }
    }
}
