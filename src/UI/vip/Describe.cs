/*
 * Pairs one VIP benefit line with a color name tag.
 */
namespace UI.vip
{
    public class Describe
    {
        public string desc;
        public string color;

        public Describe(string color, string desc)
        {
            this.desc = desc;
            this.color = color;
        }
    }
}
