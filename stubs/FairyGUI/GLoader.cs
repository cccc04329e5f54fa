// Stand-in for FairyGUI.GLoader (FairyGUI UI library): setting url (or icon) to a non-"ui://" value calls
// the virtual LoadExternal, whose base loads a Texture2D through Resources.Load; the previous external
// texture goes back through FreeExternal. Package ("ui://") images have no art headless.
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GLoader : GObject
    {
        string _url;
        NTexture _external;

        public bool showErrorSign;
        public Color color = Color.white;
        public float fillAmount = 1;
        public int fillOrigin;

        public string url
        {
            get { return _url; }
            set
            {
                if (_url == value) return;
                ClearContent();
                _url = value;
                if (!string.IsNullOrEmpty(_url) && !_url.StartsWith("ui://")) LoadExternal();
            }
        }

        public override string icon { get { return url; } set { url = value; } }

        /// <summary>Construction hook called when the loader is built from a package layout.</summary>
        public virtual void Setup_BeforeAdd(ByteBuffer buffer, int beginPos) { }

        protected virtual void LoadExternal()
        {
            var tex = Resources.Load<Texture2D>(url);
            if (tex != null) onExternalLoadSuccess(new NTexture(tex));
            else onExternalLoadFailed();
        }

        protected virtual void FreeExternal(NTexture texture) { }

        protected void onExternalLoadSuccess(NTexture texture) { _external = texture; }
        protected void onExternalLoadFailed() { }

        void ClearContent()
        {
            if (_external != null) FreeExternal(_external);
            _external = null;
        }

        public override void Dispose()
        {
            if (_disposed) return;
            ClearContent();
            base.Dispose();
        }
    }
}
