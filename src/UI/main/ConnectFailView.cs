/*
 * Connection-failure view: it creates the UIConnectFail component and adds no data or handlers
 * beyond BaseView's own Handle.
 */
using System.Timers;
using config;
using data;
using FairyGUI;
using nornera.proto;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace UI.main
{
    public class ConnectFailView : BaseView<UIConnectFail>
    {

        public ConnectFailView () : base () {
        }

		protected override UIConnectFail InitUI(){
			return UIConnectFail.CreateInstance ();
		}

        protected override void BeforeData () {

		}

		protected override void SetData(){
        }

        protected override void Handle () {
            base.Handle();
        }
	}

}
