namespace Actions
{
    /// <summary>
    /// An action that can give its reverse; those without one refuse.
    /// </summary>
    public abstract class SingleAction : Action
    {
        public virtual SingleAction Reverse()
        {
            throw new System.NotSupportedException(GetType().Name + " has no reverse");
        }
    }
}
