using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Runs its actions one after another on the same target; each starts, and takes its first step,
    /// in the frame the one before it is done.
    /// </summary>
    public class Sequence : SingleAction
    {
        protected Action[] m_actions;
        protected int m_current;

        public override void StartWithTarget(GameObject aTarget)
        { 
            base.StartWithTarget(aTarget);
            
            m_current = 0;
            m_actions[0].StartWithTarget(aTarget);
        }

        public override void Step(float dt)
        {
            m_actions[m_current].Step(dt);
            while (m_actions[m_current].isDone)
            {
                if (++m_current == m_actions.Length)
                {
                    isDone = true;
                    return;
                }
                m_actions[m_current].StartWithTarget(m_target);
                m_actions[m_current].Step(0.0f);
            }
        }

        public static Sequence Create(params Action[] actions)
        {
            Sequence ret = new Sequence();
            ret.m_actions = actions;

            return ret;
        }
    }
}
