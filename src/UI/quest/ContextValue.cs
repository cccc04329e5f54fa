namespace UI.quest
{
    /// <summary>
    /// The target of a quest jump, carried in the context params under "value": the task's finish
    /// hash, which is the building, technology or soldier id.
    /// </summary>
    public class ContextValue
    {
        public string Id { get; private set; }

        public ContextValue(string finishHash)
        {
            Id = finishHash;
        }
    }
}
