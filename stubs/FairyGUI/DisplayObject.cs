// Stand-in for FairyGUI's native display objects (DisplayObject, GoWrapper; FairyGUI UI library): a
// DisplayObject owns a lazily made GameObject (kept across scenes like FairyGUI's stage); a GoWrapper holds
// a GameObject for the UI as a child of its own, so it is kept across scenes too. Nothing renders.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        readonly string _name;
        GameObject _gameObject;

        internal DisplayObject(string name) { _name = name; }

        public GameObject gameObject
        {
            get
            {
                if (_gameObject == null)
                {
                    _gameObject = new GameObject(_name);
                    Object.DontDestroyOnLoad(_gameObject);
                }
                return _gameObject;
            }
        }

        public Transform cachedTransform { get { return gameObject.transform; } }

        public virtual void Dispose()
        {
            if (_gameObject != null) Object.Destroy(_gameObject);
            _gameObject = null;
        }
    }

    public class GoWrapper : DisplayObject
    {
        public bool supportStencil;
        public float rotationX, rotationY;

        public GoWrapper(GameObject go) : base("GoWrapper")
        {
            wrapTarget = go;
            if (go != null) go.transform.SetParent(cachedTransform, false);
        }

        public GameObject wrapTarget { get; private set; }

        public void CacheRenderers() { }

        /// <summary>Destroys the wrapper and the wrapped object with it.</summary>
        public override void Dispose()
        {
            if (wrapTarget != null) Object.Destroy(wrapTarget);
            wrapTarget = null;
            base.Dispose();
        }
    }
}
