// Stand-in for FairyGUI.Utils.XML and FairyGUI.Utils.ByteBuffer (FairyGUI UI library): XML only carries
// its source text (nothing reads it); ByteBuffer is only the parameter type of the loader's build hook.
namespace FairyGUI.Utils
{
    public class XML
    {
        internal readonly string source;

        public XML(string text) { source = text; }
    }

    public class ByteBuffer
    {
        internal ByteBuffer() { }
    }
}
