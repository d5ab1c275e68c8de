using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Runs over a duration: each step calls Update with the elapsed part of it, from 0 to 1, and the
    /// action is done once the whole duration has passed; a zero duration finishes on the first step.
    /// </summary>
    public abstract class ActionInterval : SingleAction
    {
        protected float m_elapsed;
        
        public float duration { get; private set; }
        
        public bool InitWithDuration(float aDuration)
        {
            duration = aDuration;
            
            return true;
        }
        
        public override void StartWithTarget(GameObject aTarget)
        {
            base.StartWithTarget(aTarget);
            m_elapsed = 0.0f;
        }
        
        public override void Step(float dt)
        {
            m_elapsed += dt;
            Update(duration > 0.0f ? Mathf.Min(m_elapsed / duration, 1.0f) : 1.0f);
            isDone = m_elapsed >= duration;
        }
        
        public abstract void Update(float time);
        
        protected void Copy(ActionInterval action)
        {
            action.InitWithDuration(duration);
        }
    }
}
