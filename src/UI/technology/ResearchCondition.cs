/*
 * Same type, key and integer value shape as DragonRequireData, held as a value type.
 */
namespace UI.technology
{
    /**
     * 科技前提抽象成的类
     */
    public struct ResearchCondition
    {
        public string type;
        public string key;
        public int value;
    }
}
