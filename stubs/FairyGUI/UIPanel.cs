// Stand-in for FairyGUI.UIPanel (FairyGUI UI library): a MonoBehaviour that shows one package component.
// The host sets packagePath/packageName/componentName; `ui` is created in Start, by CreateUI(), or on first
// read, and counts as on stage.
using UnityEngine;

namespace FairyGUI
{
    public class UIPanel : MonoBehaviour
    {
        public string packagePath;
        public string packageName;
        public string componentName;

        GComponent _ui;
        bool _created;

        public GComponent ui
        {
            get
            {
                if (!_created) CreateUI();
                return _ui;
            }
        }

        public void CreateUI()
        {
            if (_ui != null) _ui.Dispose();
            _ui = null;
            if (string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(componentName)) return;
            _created = true;
            if (UIPackage.GetByName(packageName) == null)
                UIPackage.AddPackage(string.IsNullOrEmpty(packagePath) ? "UI/" + packageName : packagePath);
            _ui = UIPackage.CreateObject(packageName, componentName) as GComponent;
            if (_ui == null) return;
            _ui._isStageRoot = true;
            _ui.FireStageEvent(true);
        }

        void Start()
        {
            if (!_created) CreateUI();
        }

        void OnDestroy()
        {
            if (_ui != null) _ui.Dispose();
        }
    }
}
