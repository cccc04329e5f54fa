/*
 * Extends the base view for components pinned to a point in the 3D scene. Init stores the world
 * position, runs the base setup and InitData at once, then moves the component to where the main
 * camera sees that point. ResetPosition can be called again whenever the camera or the point
 * moves.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public abstract class BaseViewWorld<T> : BaseView<T>, IViewWorld where T: GComponent
    {

        protected Vector3 _worldPosition;

        private bool _tempVisible = true;

        private bool _originalVisible = true;

        protected BaseViewWorld()
        {
        }

        public virtual void Init(Vector3 worldPosition, Params _viewParams = null)
        {
            _worldPosition = worldPosition;
            base.Init(_viewParams);
            InitData();
            ResetPosition();
        }

        public void ResetPosition()
        {
            Vector2 worldScreenPoint = Camera.main.WorldToScreenPoint(_worldPosition);
            // Unity screen coordinates count y from the bottom, while FairyGUI counts from the
            // top: on a 1080-pixel-high screen, a point at y 200 becomes 880.
            Vector2 flippedScreenPointY = new Vector2(worldScreenPoint.x, Screen.height - worldScreenPoint.y);

            Vector2 uiWorldPosition = FairyGUI.GRoot.inst.GlobalToLocal(flippedScreenPointY);
            if (this.UI != null)
            {
                this.UI.position = uiWorldPosition;
            }
        }

        public void TempVisible(bool visible)
        {
            // Repeated calls with the same value do nothing, so a second hide cannot overwrite the
            // saved visibility with false.
            if (_tempVisible != visible)
            {
                _tempVisible = visible;
                if (visible)
                {
                    //暂时显示还原设置
                    this.UI.visible = _originalVisible;
                }
                else
                {
                    //暂时影藏前，保存当前设置，并关闭
                    _originalVisible = this.UI.visible;
                    this.UI.visible = false;
                }
            }
        }

        GComponent IViewWorld.GetUI()
        {
            return GetUI();
        }

        void IViewWorld.RemoveObserver()
        {
            RemoveObserver();
        }

        void IViewWorld.UpdateUI()
        {
            UpdateUI();
        }

    }
}
