/*
 * Interpolates a Vector3 property, found by name on an invoker object, linearly between two
 * vectors over the action's duration.
 */
using UnityEngine;

namespace Actions 
{
    public class Vector3Action : PropertyAction<Vector3>
    {
        protected Vector3 m_delta;

        public Vector3Action()
        {
        }
        
        public override bool InitWithDuration(string propertyName, object invoker, float aDuration, Vector3 from, Vector3 to)
        {
            if (base.InitWithDuration(propertyName, invoker, aDuration, from, to))
            {
                // Computed once; e.g. from (0,0,0) to (4,2,0) gives (4,2,0), and Update at time
                // 0.5 writes (2,1,0).
                m_delta = m_to - m_from;
                
                return true;
            }
            
            return false;
        }
        
        public override void Update(float time)
        {
            value = m_from + m_delta * time;
        }
        
        public override SingleAction Reverse()
        {
            // Runs the same property and duration from m_to back to m_from.
            return Create(m_propertyName, m_invoker, duration, m_to, m_from);
        }
        
        protected void Copy(Vector3Action action)
        {
            base.Copy(action);
            // Fills the given action with this one's settings; the virtual call also recomputes
            // its delta.
            action.InitWithDuration(m_propertyName, m_invoker, duration, m_from, m_to);
        }

        public static Vector3Action Create(string propertyName, object invoker, float aDuration, Vector3 from, Vector3 to)
        {
            Vector3Action ret = new Vector3Action();
            ret.InitWithDuration(propertyName, invoker, aDuration, from, to);

            return ret;
        }
    }
}
