namespace Actions
{
    /// <summary>
    /// Calls its function once, on its first step, and is done.
    /// </summary>
    public class CallFunc : SingleAction
    {
        protected System.Action m_function;

        public override void Step(float dt)
        {
            m_function();
            isDone = true;
        }

        public static CallFunc Create(System.Action function)
        {
            CallFunc ret = new CallFunc();
            ret.m_function = function;

            return ret;
        }
    }
}
