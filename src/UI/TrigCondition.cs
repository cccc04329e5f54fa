/*
 * Bundles a guide step's trigger, its value, and a condition with an untyped value, which the
 * UI-step constructor leaves null.
 */
namespace UI
{
    

    public class TrigCondition
    {
    
        public TrigType trigType;
        public string trigValue;
        public TrigCond condition;
        public object conditionValue;

        public TrigCondition(TrigType type, string value, TrigCond condition, object conditionValue)
        {
            this.trigType = type;
            this.trigValue = value;
            this.condition = condition;
            this.conditionValue = conditionValue;
        }
    }
}
