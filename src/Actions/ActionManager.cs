/*
 * Runs timed actions for one GameObject: RunAction starts an action at once and registers it, and
 * each unpaused Update steps every registered action by the frame time, then drops those that
 * report done. Actions started while the set is being stepped are parked in a second set and
 * merged after the loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Actions
{
    public class ActionManager : MonoBehaviour
    {
        private HashSet<Action> m_actions = new HashSet<Action>();
        private HashSet<Action> m_lockedAction = new HashSet<Action>();
        /// <summary>
        /// True only while Update enumerates m_actions; adding to a HashSet during foreach would
        /// throw, so RunAction diverts new actions to m_lockedAction then.
        /// </summary>
        private bool m_lock;

        public bool paused { get; set; }

        public void RunAction(Action action)
        {
            RunAction(action, gameObject);
        }

        public void RunAction(Action action, GameObject target)
        {
            if (!m_lock)
            {
                m_actions.Add(action);
            }
            else
            {
                m_lockedAction.Add(action);
            }
            
            action.StartWithTarget(target);
        }
        
        public void Update()
        {
            var dt = Time.deltaTime;
            
            if (!paused)
            {
                m_lock = true;
            
                foreach (var action in m_actions)
                {
                    action.Step(dt);
                }
                
                m_lock = false;
                
                m_actions.UnionWith(m_lockedAction);
                m_lockedAction.Clear();
                
                // Runs after the merge, so an action added mid-step that has already finished is
                // dropped in the same frame.
                m_actions.RemoveWhere(a => a.isDone);
            }
        }
        
        public void RemoveAction (Action action) 
        {
            m_actions.Remove(action);
        }
        
        public void RemoveAllActions()
        {
            m_actions.Clear();
        }
        
        /// <summary>
        /// Matches the exact runtime type only, so actions of a subclass of T stay registered.
        /// </summary>
        public void RemoveAllActionByType<T>() where T : Action
        {
            m_actions.RemoveWhere((a) => { return a.GetType() == typeof(T); });
        }
    }
}
