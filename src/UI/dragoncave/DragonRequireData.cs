/*
 * Value-type triple made of a type string, a key string and an integer value.
 */
namespace UI.dragoncave
{
    public struct DragonRequireData
    {
        public string type;
        public string key;
        public int value;
    }
}
