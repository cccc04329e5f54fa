/*
 * Caches closed views by type name: at most one view per type, up to ten types, most recently
 * returned first. Get reuses a cached view of T, resetting it with the new params and making it
 * visible, or builds and initializes a new one. Return pools a view and, when ten are already
 * held, disposes the oldest. A second view of a type that is already pooled is disposed instead of
 * being cached.
 */
using System.Collections.Generic;
using FairyGUI;
using UI;

namespace manager
{
    internal class UIPool
    {
        private const int POOL_SIZE = 10;

        private readonly LinkedList<string> list;
        private readonly Dictionary<string, IView> dict;

        public UIPool()
        {
            this.list = new LinkedList<string>();
            this.dict = new Dictionary<string, IView>();
        }

        public T Get<T>(Params _params) where T : IView, new()
        {
            string uiName = typeof (T).Name;
            IView view;
            if (this.dict.TryGetValue(uiName, out view))
            {
                // A reused view leaves the pool, so two Gets of the same type in a row give one
                // pooled view and one new view.
                this.list.Remove(uiName);
                this.dict.Remove(uiName);
                view.ResetFromPool(_params);
                view.GetUI().visible = true;
            }
            else
            {
                view = new T();
                view.Init(_params);
                view.InitData();
            }
            return (T)view;
        }

        public void Return(IView view)
        {
            var uiName = view.GetType().Name;
            if (dict.ContainsKey(uiName))
            {
                view.Dispose();
            }
            else
            {   
                if (list.Count >= POOL_SIZE)
                {
                    var residual = dict[list.Last.Value];
                    residual.Dispose();
                    dict.Remove(list.Last.Value);
                    list.RemoveLast();
                }

                view.ReturnToPool();
                list.AddFirst(uiName);
                dict.Add(uiName, view);
            }
        }

    }
}
