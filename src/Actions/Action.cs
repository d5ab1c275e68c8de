using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Started on a target, then stepped by an ActionManager each frame until it is done.
    /// </summary>
    public abstract class Action
    {
        protected GameObject m_target;
        
        public bool isDone { get; protected set; }
        
        public virtual void StartWithTarget(GameObject aTarget)
        {
            m_target = aTarget;
            isDone = false;
        }
        
        public abstract void Step(float dt);
    }
}
