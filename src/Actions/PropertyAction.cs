/*
 * Base for actions that drive a named public property of any object through reflection:
 * InitWithDuration stores the name, object and end points, StartWithTarget resolves the property's
 * accessors, and subclasses write interpolated values through value.
 */
using UnityEngine;
using System.Reflection;

namespace Actions
{
    public abstract class PropertyAction<PropertyType> : ActionInterval
    {
        protected string m_propertyName;
        protected object m_invoker;
        protected MethodInfo m_setter;
        protected MethodInfo m_getter;
        protected PropertyType m_from;
        protected PropertyType m_to;
        
        protected PropertyAction ()
        {
        }
        
        /// <summary>
        /// Uses the accessors resolved in StartWithTarget, so reading or writing it before the
        /// action starts fails on a null MethodInfo.
        /// </summary>
        protected PropertyType value
        {
            get { return (PropertyType)m_getter.Invoke(m_invoker, null); }
            set { m_setter.Invoke(m_invoker, new object[] { value }); }
        }
        
        public virtual bool InitWithDuration(string propertyName, object invoker, float aDuration, PropertyType from, PropertyType to)
        {
            if (InitWithDuration(aDuration))
            {
                m_propertyName = propertyName;
                m_invoker = invoker;
                m_from = from;
                m_to = to;
                
                return true;
            }
            
            return false;
        }
        
        public override void StartWithTarget(GameObject aTarget)
        {
            base.StartWithTarget(aTarget);
            
            // Looks the property up on the invoker's runtime type, not on aTarget; an unknown name
            // leaves property null and the next line throws.
            var property = m_invoker.GetType().GetProperty(m_propertyName);
            
            m_setter = property.GetSetMethod();
            m_getter = property.GetGetMethod();
        }
        
        protected void Copy(PropertyAction<PropertyType> action)
        {
            base.Copy(action);
            action.InitWithDuration(m_propertyName, m_invoker, duration, m_from, m_to);
        }        
    }
}
