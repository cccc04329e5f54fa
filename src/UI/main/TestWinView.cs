/*
 * A debug panel whose Handle method binds each button to one test action. Some actions rewrite the
 * stored login state in PlayerPrefs and send the game back to loading. Others send test requests
 * to the server or trigger guides, tips, rewards, music and a Facebook login. BeforeData picks the
 * language page and plays a Spine animation, and SetData fills in the user, union and building
 * count. The two static fields keep their values after the view closes, so the map type chosen
 * here survives the reload it starts.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UI.components;
using bundleload;
using nornera.proto;
using Spine.Unity;
using manager;

using UnityEngine;
using UI.quest;
using Facebook.Unity;


namespace UI.main
{
    /// <summary>
    /// 试验界面
    /// </summary>
    public class TestWinView : BaseView<UITestWin>
    {
        /// <summary>
        /// Holds the clicked button's name from mapList, written just before the game returns to
        /// loading. It stays "snow" until a map is picked.
        /// </summary>
        public static string maptypeStr = "snow";
        /// <summary>
        /// Flipped by the showInvalidGrid button on every click, starting from true.
        /// </summary>
        public static bool showInvalidGrid = true;

        private LocaleManager localeManager;

        protected override UITestWin InitUI()
        {
            return UITestWin.CreateInstance();
        }

        /// <summary>
        /// FairyGUI's onClick.Set replaces any earlier listener, so running Handle again does not
        /// stack duplicate actions on a button.
        /// </summary>
        protected override void Handle()
        {
            UI.testBezier.onClick.Set (() => {
                // The finger is added to the root at (0,0) and is not removed anywhere in this
                // view.
                UIFinger a=UIFinger.CreateInstance();
                GRoot.inst.AddChild(a);
                a.xy=new UnityEngine.Vector2(0,0); 
            });

            UI.testReward.onClick.Set(() =>
            {
                // The same id is passed six times in one call, giving six entries to GetRewards.
                GetThing.Inst.GetRewards(new List<String> {
                    "31000005",
                    "31000005",
                    "31000005",
                    "31000005",
                    "31000005",
                    "31000005"
                    });
            });

            UI.testNotice.onClick.Set(() =>
            {
                SendTemporaryMarqueeReq req = new SendTemporaryMarqueeReq();
                req.content = "这个是系统的测试公告";
                req.kingdom = data.Data.Inst.City.kingdom;
                req.lastTime = 360 * 1000;
                MsgId pid = MsgId.ID_SEND_TEMPORARY_MARQUEE;
                // The callback runs when the reply arrives. Code 0 does nothing, and any other
                // code goes to ReportNetError.
                HandleProcess(pid, req.ToArray<SendTemporaryMarqueeReq>(),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                        if (resp.code == 0)
                        {

                        }
                        else
                        {
                            this.ReportNetError(resp.code);
                        }
                    }
                );

            });

            UI.testTip.onClick.Set(() =>
            {
                // Ten tips are pushed at once, each prefixed with its index 0 to 9, so consecutive
                // tips can be told apart.
                for (int i = 0; i < 10; i++)
                {
                    String text = GameUtils.CutoutTitleLength(i + "方便显示，截取长度155像素左右", 18, 30);
                    UIManager.PlainTips(text, GameTips.TIPSICON.NORMAL);
                }
            });

            UI.testNobility.onClick.Set(() =>
            {
                List<ThingInfo> things = new List<ThingInfo>();
                // Builds 13 entries with the same tid, each with number 10, for CommonRewardView's
                // "things" parameter.
                for (int i = 0; i < 13; i++)
                {
                    ThingInfo thing = new ThingInfo();
                    thing.tid = "30010007";
                    thing.number = 10;
                    things.Add(thing);
                }
                UIManager.OpenWindow<components.CommonRewardView>(new Params().Add ("things",things));

            });
            UI.testGuide.onClick.Set(() =>
			{
				UIManager.Inst.CloseAll();
				Guide.Inst.TestTrig(this.UI.guideId.text );
			});
                       
            UI.clearUserButton.onClick.Set(() =>
			{

				int uid = 0;
				// TryParse leaves uid at 0 for empty or non-numeric text. For example, "123"
				// stores uid 123, while "" or "abc" takes the else branch and clears the stored
				// uid.
				int.TryParse(this.UI.loginUid.text, out uid);
				if (uid > 0)
				{
					//设置玩家uid
					PlayerPrefs.SetInt("uid", uid);
				}
				else
				{
					//清除所有登录态
					PlayerPrefs.DeleteKey("uid");
					PlayerPrefs.SetString("passport", "0");
				}
				// After PlayerPrefs change, every window closes, the game goes back to loading and
				// isFirstEnter is set to true again. The currentUser button and the map list
				// repeat the same three steps.
				UIManager.CloseAll();
				UICommon.Inst.GotoLoading();
				CitySceneLogic.isFirstEnter = true;
			});
			
			//关闭当前登录token，跳到别的账号登录
			UI.currentUserButton.onClick.Set(() =>
			{
				//清除所有登录态
				PlayerPrefs.DeleteKey("uid");
				// Unlike clearUserButton, this removes bindingPassport as well, and it deletes
				// passport instead of writing it.
				PlayerPrefs.DeleteKey("passport");
				PlayerPrefs.DeleteKey("bindingPassport");

				UIManager.CloseAll();
				UICommon.Inst.GotoLoading();
				CitySceneLogic.isFirstEnter = true;
			});


			//踢用户
			UI.unBindButton.onClick.Set(() =>
			{
				UnBindReq req = new UnBindReq();
				// No response callback is given, so nothing here reacts to the reply.
				HandleProcess((short)MsgId.ID_UNBIND_ACCOUNT, req.ToArray<UnBindReq>());
			});

            UI.confirmBtn.onClick.Set(() =>
            {
                // Both fields are sent as raw text, and no number check is made here.
                Params param = new Params()
                        .Add("thingId", this.UI.thingId.text)
                        .Add("number", this.UI.number.text);
                SendCommand(CommandType.GIVE_THING,param);
            });
			UI.catchUserBtn.onClick.Set(() =>
			{
				// Reads the thingId field, not a dedicated one. int.Parse throws on empty or
				// non-numeric text, so the command is then never sent.
				int uid =int.Parse(this.UI.thingId.text);
				Params param = new Params()
					.Add("prisonerUid", uid);
				SendCommand(CommandType.CATCH_USER_ROLE, param);
			});
			RegisterOpenFull<SearchUserView>(UI.searchUserBtn,null, CloseOption.CloseSelf);
            RegisterOpenWindow <SkillsActiveView> (UI.skillActiveBtn , null , CloseOption.CloseSelf);

            UI.testWarButton.onClick.Set(() =>{
                war.WarSceneLogic.Test();
                UICommon.Inst.GotoWar(true);
            });



            UI.eventsBtn.onClick.Set(() =>
            {
                string  eid = this.UI.thingId.text.Trim();
                string startTime = this.UI.number.text.Trim();
                // Both fields must be non-empty after trimming. startTime still goes through
                // int.Parse, so text that is not a number throws instead of being skipped.
                if (!string.IsNullOrEmpty(eid) && !string.IsNullOrEmpty(startTime))
                {
                    Params param = new Params()
                .Add("eid", eid)
                .Add("kingdom", data.Data.Inst.City.kingdom)
                .Add("startTime", int.Parse(startTime));
                    ControllerManager.Inst.SendCommand(CommandType.CREATE_EVENT, param);
                }
             
            });


            UI.initTempleBtn.onClick.Set(() =>
            {
                // The kingdom is typed by hand here as a string, while eventsBtn takes it from the
                // current city.
                string kingdom = this.UI.thingId.text.Trim();
                string startTime = this.UI.number.text.Trim();
                if (!string.IsNullOrEmpty(kingdom) && !string.IsNullOrEmpty(startTime))
                {
                    Params param = new Params()
                .Add("kingdom", kingdom)
                .Add("openTime", int.Parse(startTime));
                    ControllerManager.Inst.SendCommand(CommandType.INIT_TEMPLE, param);
                }

            });

            UI.resetChallenge.onClick.Set(() =>
            {
                string id = this.UI.resetChallengeTxt.text;

                SetChallengeStageReq req = new SetChallengeStageReq();
                req.stageId = id;
                MsgId pid = MsgId.ID_SET_CHALLENGE_STAGE;
                // The raw stage id, untrimmed, is shown as a tip before the request goes out.
                UIManager.Inst.PlainTips(id, GameTips.TIPSICON.NORMAL);
                HandleProcess(pid, req.ToArray<SetChallengeStageReq>(),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                        if (resp.code == 0)
                        {
                            UIManager.Inst.PlainTips("reset sucessfully!", GameTips.TIPSICON.NORMAL);
                        }
                        else
                        {
                            this.ReportNetError(resp.code);

                        }
                    }
                );
            });

            UI.stroyBtn.onClick.Set(() =>
            {
                Guide.Inst.PlayGameStory();
            });

            UI.recommendTask.onClick.Set(() =>
            {
                string tid = this.UI.recommendTid.text.Trim();
                QuestCommon.Inst.ForTestRecommend(tid);
                MainView mainView = UIManager.MainView; 
                mainView.SetRecommendTask ();
            });

            UI.mapList.onClickItem.Set((EventContext context) =>
            {
                // The clicked item is cast to GButton, and its name becomes the map type read
                // after the reload.
                maptypeStr = ((GButton)context.data).name;
                UIManager.CloseAll();
                UICommon.Inst.GotoLoading();
                CitySceneLogic.isFirstEnter = true;
            });

            UI.cityMusic1.onClick.Set(() =>
            {
                __testLoadUnzip__();

            });

            UI.cityMusic2.onClick.Set(() =>
            {

            });

            UI.cityMusic3.onClick.Set(() =>
            {
				MusicUtils.PlaySound("battle_win");

            });



            UI.sysMailTest.onClick.Set(() =>
            {
				// Sends 100 requests back to back with numbered titles and contents, without
				// waiting between them. Every reply is parsed, but both branches are empty.
				for(int i= 0;i< 100;i++)
                {
					SendSystemMailReq req = new SendSystemMailReq();
					req.title = "系统邮件测试标题" + i;
					req.content = "系统邮件测试内容" + i;
					MsgId pid = MsgId.ID_SEND_SYSTEM_MAIL;
					HandleProcess(pid, req.ToArray<SendSystemMailReq>(),
						delegate (byte[] pbByteArray)
						{
							CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
							if (resp.code == 0)
							{
							}
							else
							{
							}
						}
					);
				}
            });
            UI.dragonFly.onClick.Set(()=>{
                UIManager.Inst.CloseAll();
                Guide.Inst.PlayGameStory();
            });

            ///测试
            UI.showInvalidGrid.onClick.Set(() =>
            {
                // The label always names the action the next click will take: when hiding, it
                // offers to show, and when showing, it offers to hide.
                showInvalidGrid = !showInvalidGrid;
                if (!showInvalidGrid)
                {
                    UI.showInvalidGrid.text = "显示非法点";
                }
                else
                {
                    UI.showInvalidGrid.text = "隐藏非法点";
                }
            });
            //登录facebook
            UI.FBLogin.onClick.Set(() =>
            {
                // An uninitialised SDK only shows a tip. When the user is already logged in,
                // nothing happens.
                if (!FB.IsInitialized)
                {
                    GameTips.PlainTips("facebook IsInitialized = false");
                    return;
                }
                if (!FB.IsLoggedIn)
                {
					// Asks only for the public_profile read permission, and the result comes back
					// in __FBLoginCallBack.
					List<string> perms = new List<string>() { "public_profile" };
					FB.LogInWithReadPermissions(perms,__FBLoginCallBack);
				}
            });
            UI.testBtn.onClick.Set(() =>
            {
                // An empty UnBindReq is reused as the body for ID_TEST, and no reply is handled.
                UnBindReq req = new UnBindReq();
                MsgId pid = MsgId.ID_TEST;
                HandleProcess(pid, req.ToArray<UnBindReq>());
            });
            
		}
        //获取facebook用户信息回调
        private void __FBNameCallBack(Facebook.Unity.IGraphResult result)
        {

            UnityEngine.Debug.Log(result.RawResult);
            IDictionary<string, object> dict = result.ResultDictionary;
            UnityEngine.Debug.Log("facebook Username:"+dict["first_name"]);
        }
        //登录facebook回调
        private void __FBLoginCallBack (Facebook.Unity.ILoginResult result)
        {
            // A null Error is the success branch, and it logs the UserId of the SDK's current
            // access token.
            if (result.Error == null)
            {
				UnityEngine.Debug.Log("FB has logged in su");
				AccessToken aToken = AccessToken.CurrentAccessToken;
				UnityEngine.Debug.Log("FB =====>" + aToken.UserId);
				UnityEngine.Debug.Log("FB has not logged in,error:" + result.Error);
			}
            else
            {
                UnityEngine.Debug.Log("FB has logged fail");
            }
        }

        /// <summary>
        /// Loads one bundle from under Application.dataPath. The same AssetBundle object is passed
        /// to UIPackage.AddPackage as both description and resource bundle, and the resulting
        /// package is logged.
        /// </summary>
        public void __testLoadUnzip__()
        {
            var temp = DownloadMgr.Inst.UnzipDstPath();

            var path = Application.dataPath + "/AssetBundles/jpgs.epicwar";

            var assetBundle = AssetBundle.LoadFromFile(path);
            
            var uiPkg = UIPackage.AddPackage(assetBundle, assetBundle, null);
             
            LogUtils.D("=====>tt=" +uiPkg);
        }
        /// <summary>
        /// Chains download, then unzip, then completion. Nothing starts when zipSize is 0 or less.
        /// A failed download calls OnDownLoadFail, while a failed unzip only shows an alert tip.
        /// </summary>
        private void DownlaodZip(string zipFile,int zipSize,string md5)
        {

            var serverpath = DownloadMgr.Inst.DownLoadZipUrl(zipFile);
            var tmpLocalPath = DownloadMgr.Inst.DownLoadResZipSavePath();

			LogUtils.D("+++++++++>>>>>>>zipFile=" +  zipFile);
			LogUtils.D("+++++++++>>>>>>>zipSize=" +  zipSize);

			if (zipSize>0)
			{
				DownloadMgr.Inst.AddDownloadEvent(serverpath, tmpLocalPath, md5, (errorCode, errorMsg) =>
				{
					if (errorCode == (int)DownloadErrCode.SUCC)
					{
						UIManager.Inst.PlainTips("下载成功");
					

						var dstPath = DownloadMgr.Inst.UnzipDstPath();
						// The unzip step reads the same temporary path the download just wrote to,
						// so it runs only inside the download's success branch.
						DownloadMgr.Inst.UnZipFile(tmpLocalPath, dstPath, (errCode, errMsg) =>
						{
                        
							if (errCode == (int)DownloadErrCode.SUCC)
							{
								UIManager.Inst.PlainTips("解压成功");
								DownloadMgr.Inst.OnDownLoadComplete();
							}
							else
							{
								UIManager.Inst.PlainTips("解压失败",GameTips.TIPSICON.ALERT);
							}
						});
					
					}
					else
					{
						DownloadMgr.Inst.OnDownLoadFail();
					}
				}, (curSize, totalSize) =>
				{  
					// Each progress tick is forwarded to DownloadMgr together with the literal 99.
					DownloadMgr.Inst.OnDownLoadProgress(curSize, totalSize, 99);
				});
			}

        }

        /// <summary>
        /// BeforeData runs before SetData and caches the LocaleManager for this view.
        /// </summary>
        protected override void BeforeData()
        {

            localeManager = GameSystem.Inst.GetManager<LocaleManager>();
            // Only "zhs" selects the zhs page, and every other language falls back to "en".
            if (localeManager.Language.Equals("zhs"))
            {
                UI.language.SetSelectedPage("zhs");

            }
            else
            {
                UI.language.SetSelectedPage("en");

            }
            TestSpine("Spines/LevelUpgrade/Talent");
        }
        protected override void SetData()
        {
            SetUser();
            SetUnion();
            UIUitls.Set(UI.buildingNum, data.Data.Inst.Buildings.Count);
        }

        private void SetUser()
        {
            UIUitls.Set(UI.uid, data.Data.Inst.User.uid);
            UIUitls.Set(UI.username, data.Data.Inst.User.name);
        }

        private void SetUnion()
        {
            // A union is shown only when it exists and has unionId above 0. Otherwise the label
            // reads "无".
            Union union = data.Data.Inst.Union;
            if (union != null && union.unionId > 0)
            {
                UIUitls.Set(UI.unionName, union.name);
            }
            else
            {
                UIUitls.Set(UI.unionName, "无");
            }
        }

        private void TestSpine(string spineUrl)
        {
            // If AddSpine2UI returns null, nothing plays. Otherwise ClearTracks drops anything
            // already queued, so track 0 loops "tishi_play" by itself.
            var obj = SpineManager.Inst.AddSpine2UI(this.UI.spineHolder, spineUrl, 100*Vector3.one, new Vector3(60f, -60f, 1000f));
            if(obj!=null)
            {
                var ani=obj.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                ani.ClearTracks();
                ani.SetAnimation(0, "tishi_play", true);
            }
        }
    }
}
