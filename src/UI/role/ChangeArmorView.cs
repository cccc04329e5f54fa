/*
 * Lists the player's owned armors for one equipment slot in rows of four, shows the selected piece
 * and its buff totals or its buff change against the piece already in that slot, and sends equip,
 * unequip or armor-memory commands. BeforeData reads the view parameters and builds armorList.
 * SetData and RefreshDataUnequip rebuild and render the grid through InitListData, which selects
 * the first usable cell. RefreshRightInfo combines addon, gem and suit buffs through AddGemsBuff
 * and AddSuitBuff and stores the result in buffChangeList for BuffChangeCallBack. Updatable is
 * turned off before each command is sent and turned back on in BuffChangeCallBack.
 */
using nornera.proto;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using config;
using FairyGUI;
using data;
using UnityEngine;
using UI.blacksmith;

namespace UI.role {
    public class ChangeArmorView:BaseView<UIChangeArmor> {
        /// <summary>
        /// Slot name taken from the view parameters; it is matched against each config's Position
        /// and picks the title's locale key.
        /// </summary>
        private System.String position;
        /// <summary>
        /// Id of the piece shown in the right panel; SetArmorNowShow overwrites it on every
        /// selection, and the equip, unequip and gem buttons act on it.
        /// </summary>
        private Int32 armorId;
        /// <summary>
        /// Nonzero when the view edits an armor memory rather than the live loadout; it is passed
        /// to each row's InitData.
        /// </summary>
        private Int32 memoryId;
        private Boolean isPreArmor;

        //装备中的装备放在list的第一个
        private List<List<Int32>> armorList;
        /// <summary>
        /// Buffs computed by the last RefreshRightInfo call; BuffChangeCallBack reads its Count, so
        /// that call must have run first.
        /// </summary>
        private List<Buff> buffChangeList;
        /// <summary>
        /// Piece that fills this slot, either the piece in use or the one stored in the memory; 0
        /// when there is none.
        /// </summary>
        private Int32 equipId;

		private static Dictionary<string, int> _suitDic;

		/// <summary>
		/// Number of gold-quality armor configs per suit id, which is the piece count needed to
		/// complete that suit. For example, three gold configs sharing suit id s1 give
		/// SuitDic["s1"] == 3. It is built on first access and then shared by every instance
		/// through the static field.
		/// </summary>
		public static Dictionary<string, int> SuitDic
		{
			get
			{
				if(_suitDic == null)
				{
					_suitDic = new Dictionary<string, int>();
					foreach (var armor in Config.Inst.ArmorHash.Values())
					{
						// Only gold pieces are counted, which matches the gold check applied
						// before suit progress is shown or suit buffs are added.
						if (armor.Quality == "gold" && !string.IsNullOrEmpty(armor.SuitId))
						{
							if (_suitDic.ContainsKey(armor.SuitId))
							{
								_suitDic[armor.SuitId]++;
							}
							else
							{
								_suitDic.Add(armor.SuitId, 1);
							}
						}
					}
				}
				return _suitDic;
			}
		}

        protected override UIChangeArmor InitUI() {
            return UIChangeArmor.CreateInstance();
        }

        protected override void Handle() {
            // The forge button closes this view before it opens the forge for the same slot.
            this.UI.gotoBlacksmithButton.onClick.Set(
                ()=> {
                    UIManager.CloseCurrent();
                    Params ps = new Params { { "type", "normal"} ,
                                             { "position" , position}
                    };
                    UICommon.Inst.GotoView<ForgeView>(ps);
                }
            );
            // Reads armorId at click time, so the gem view opens for whichever piece is currently
            // shown.
            this.UI.viewPos.viewButton.onClick.Set(
                ()=>{
                    Params ps = new Params();
                    ps["armorId"] = armorId;
                    UIManager.OpenFull<UI.blacksmith.InlayGemView>(ps);
                }
            );

            //卸下装备
            this.UI.unequipButton.onClick.Set(delegate {
                                                  Params ps = new Params();
                                                  ps["id"] = armorId;
                                                  // Updatable stays off until BuffChangeCallBack runs.
                                                  Updatable = false;
                                                  SendCommand(CommandType.UNEQUIP_ARMOR,ps);
                                              });
            //穿上装备
            this.UI.equipButton.onClick.Set(delegate {
               
                // Both paths require the user's level to be at least the piece's UserLevelLimit.
                // For example, with a limit of 20 and a level of 18, only the alert tip is shown.
                // In memory mode the memory is updated; otherwise the piece is equipped.
                nornera.proto.Armor armor = Data.Inst.ArmorById(armorId);
                config.Armor config = Config.Inst.ArmorHash[armor.aid];
                if (isPreArmor) {
                    if (config.UserLevelLimit <= Data.Inst.User.level) {
                        Updatable = false;
                        Params ps = new Params { { "memoryId", memoryId },
                                                 { "armorId", armorId }
                        };
                        this.SendCommand(CommandType.SET_ARMOR_MEMEORY, ps);
                    }
                    else {
                        Tips(MessageKey.ChangeArmor_levelLimit,GameTips.TIPSICON.ALERT);
                    }

                    // Returning here keeps memory mode from also sending EQUIP_ARMOR.
                    return;
                }

                if (config.UserLevelLimit <= Data.Inst.User.level) {
                    Updatable = false;
                    Params ps = new Params { { "id", armorId }};
                    this.SendCommand(CommandType.EQUIP_ARMOR, ps);
                }
                else {
                    Tips(MessageKey.ChangeArmor_levelLimit, GameTips.TIPSICON.ALERT);
                }
                                            });
            //套装按钮
            this.UI.suitDetailButton.onClick.Set(
                ()=>{
                    // The popup is built from the armorNow component's armorId, which is the piece
                    // shown on the right.
                    UISuitPop suitPop = UISuitPop.CreateInstance();
                    suitPop.InitData(this.UI.armorNow.armorId);
                    Popup(suitPop,UI.suitDetailButton);
                }
            );
        }

		protected override void BeforeData()
        {
            // A position outside the switch below, or a missing one, keeps the boots title key.
            position = ViewParam.GetString("position");
            armorId = ViewParam.GetInt("id");
            memoryId = ViewParam.GetInt("memoryId");
            isPreArmor = memoryId != 0 ? true : false;
            LocaleKey keyForPosition = LocaleKey.ChangeArmor_boots;
            switch (position) {
                case "boots":
                   keyForPosition = LocaleKey.ChangeArmor_boots;
                    break;
                case "helmet":
                    keyForPosition = LocaleKey.ChangeArmor_helmet;
                    break;
                case "weapon":
                    keyForPosition = LocaleKey.ChangeArmor_weapon;
                    break;
                case "clothes":
                    keyForPosition = LocaleKey.ChangeArmor_clothes;
                    break;
                case "trousers":
                    keyForPosition = LocaleKey.ChangeArmor_trousers;
                    break;
                case "accessory":
                    keyForPosition = LocaleKey.ChangeArmor_accessory;
                    break;
            }
            UIUitls.Set(this.UI.changeArmorNameTxt,LocaleText(LocaleKey.ChangeArmor_title,LocaleText(keyForPosition)));

            // This only builds armorList; the grid is rendered later by ArmorListShow.
            InitArmorList();
        }

        public void BuffChangeCallBack(Boolean uneQuip) {
            // Re-enables the updates that were paused when the command was sent.
            Updatable = true;
            Vector2 itemSize = new Vector2(300, 40);
            // The effect is centred horizontally and shifted up by half the height of the buff
            // lines. For example, on a 1280x720 stage with 4 buffs, x = 640 - 150 = 490 and y =
            // 460 - 80 = 380.
            Vector2 stageCenter = new Vector2(GRoot.inst.width * 0.5f - itemSize.x * 0.5f,GRoot.inst.height*0.5f+100);
            stageCenter.y -= buffChangeList.Count * itemSize.y * 0.5f;
            UIEffect.Inst.ArmorBuffChangeEffect(equipId,uneQuip, stageCenter, buffChangeList);
        }

        //选中界面信息初始化
        private void InitArmorList() {
            // This is reset first because GetArmorsByPosition assigns it only when it finds an
            // in-use piece or a memory, so a stale id would otherwise survive.
            equipId = 0;
            armorList = GetArmorsByPosition(ref equipId,position,memoryId);


            // The first cell holds the equipped piece, the first owned piece or zero padding, so a
            // zero there means the slot has nothing owned.
            if (armorList.Count == 0 || armorList[0][0] == 0) {
                UI.EquipState.SetSelectedPage("none");
            } else {
                UI.EquipState.SetSelectedPage("notEmpty");
            }
            // In memory mode, when the memory already holds a piece for this slot, the action
            // buttons are hidden.
            if (equipId != 0 && isPreArmor) {
                UI.buttonState.SetSelectedPage("hide");
                UI.viewPos.buttonState.selectedPage = "hide";
            }
        }

        /// <summary>
        /// Ranks quality names from 1 (white) to 5 (gold) for the sort; any other name ranks -1.
        /// </summary>
        private Int32 Quality2Int(string quality) {
            switch (quality) {
                case "white":
                    return 1;
                case "green":
                    return 2;
                case "blue":
                    return 3;
                case "purple":
                    return 4;
                case "gold":
                    return 5;
                default:
                    return -1;
            }
        }
        //获得的装备,装备中的装备放在list的第一个
        public List<List<int>> GetArmorsByPosition(ref int equipId,string position ,int memoryId=0) {
            
            // Returns armor ids in rows of four, padded with zeros. In live mode the piece flagged
            // @using becomes equipId and is kept out of the sort. In memory mode equipId comes
            // from the memory, and every other owned piece for the slot is listed. Either way the
            // equipped id is inserted first, after sorting.
            List<Int32> list = new List<Int32>();
            
            List<nornera.proto.Armor> list2 = Data.Inst.Armors;
            if (memoryId != 0) {
                ArmorMemory memoy = Data.Inst.ArmorMemoryById(memoryId);
                if (memoy != null) {
                    equipId = RoleCommon.Inst.GetArmorMemoryIdByPosition(position, memoy);
                }
                
            }
            for (Int32 i = 0; i < list2.Count; i++) {
                config.Armor armor = Config.Inst.ArmorHash[list2[i].aid];
                // The config's null check skips entries without a config; ids that are missing
                // from ArmorHash are not guarded here.
                if (armor != null && armor.Position.Equals(position)) {
                    if (memoryId==0) {
                        if (list2[i].@using) {
                            equipId = list2[i].id;
                        } else {
                            list.Add(list2[i].id);
                        }
                    }
                    else {
                        if (list2[i].id != equipId) {
                            list.Add(list2[i].id);
                        }
                    }
                }
            }
            // Pieces the user's level allows come first. Among those, a higher level limit comes
            // first, then a higher quality. Pieces the user cannot wear compare as equal. For
            // example, at level 30 with A (limit 30, purple), B (limit 30, gold) and C (limit 40),
            // the order is B, A, C.
            list.Sort(delegate(Int32 x, Int32 y) {
                        nornera.proto.Armor armor = Data.Inst.ArmorById(x);
                        nornera.proto.Armor armor2 = Data.Inst.ArmorById(y);
                        config.Armor config = Config.Inst.ArmorHash[armor.aid];
                        config.Armor config2 = Config.Inst.ArmorHash[armor2.aid];
                        if (config.UserLevelLimit <= Data.Inst.User.level &&config2.UserLevelLimit <= Data.Inst.User.level ) {
                            if (config.UserLevelLimit > config2.UserLevelLimit) {
                                return -1;
                            }
                            if (config.UserLevelLimit < config2.UserLevelLimit) {
                                return 1;
                            }
                            return -Quality2Int(config.Quality) + Quality2Int(config2.Quality);
                        }
                        if (config.UserLevelLimit<=Data.Inst.User.level) {
                            return -1;
                        }

                        if (config2.UserLevelLimit <= Data.Inst.User.level) {
                            return 1;
                        }
                        return 0;
                    });

            // Inserting after the sort keeps the equipped piece at index 0, where armorList[0][0]
            // and the first-cell selection expect it.
            if (equipId != 0) {
                list.Insert(0, equipId);
            }
            //保证每一行都有4个
            List<Int32> list3 = null;
            List<List<Int32>> list4 = new List<List<Int32>>();
            // The count is taken before padding because the loops append to list. Under 12 ids,
            // the list is padded to 12 (three rows); otherwise it is padded to the next multiple
            // of 4. For example, 5 ids gain 7 zeros and make 3 rows, and 13 ids gain 3 zeros and
            // make 4 rows.
            Int32 count = list.Count;
            if (list.Count < 12) {
                for (Int32 i = 0; i < 12-count; i++) {
                    list.Add(0);
                }
            }
            else if (count % 4 != 0) {
                for (Int32 i=0; i < 4 - count%4;i++) {
                    list.Add(0);
                }
            }
            // After padding the length is a multiple of four, so each row is added once it holds
            // four ids.
            for (Int32 i = 0; i < list.Count; i++) {
                if (i % 4 == 0) {
                    list3 = new List<Int32>();
                }
                if (list3 != null) {
                    list3.Add(list[i]);
                    if ((i + 1) % 4 != 0 && i != list.Count - 1) {
                        continue;
                    }
                }
                list4.Add(list3);
            }
            return list4;
        }
        //适用于点击穿卸之后的刷新--仅适用于点击卸下之后刷新 更改armorAvailableList; 开启数据监听system.data.close调用
        private void InitListData() {

            // The list is rebuilt, rendered and cleared of highlights in this order before the
            // first cell is selected.
            InitArmorList();
            ArmorListShow();
            // With 0 this only removes highlights; it does not refresh the right panel.
            ClearSelection(0);
            
            //第一个装备信息初始展示,按钮等操作
            if (armorList.Count != 0 && UI.EquipState.selectedPage != "none") {
                UIChangeArmorItem item = UI.armorAvailableList.GetChildAt(0) as UIChangeArmorItem;
                UI.components.UIStoreArmorItem store = item.armorList.GetChildAt(0) as UI.components.UIStoreArmorItem;
                // If the first cell's piece is not in STATE_NORMAL, the second cell is highlighted
                // and shown instead when it is nonzero; otherwise the right panel shows its empty
                // page.
                Boolean b = store.ArmorState == nornera.proto.Armor.ArmorState.STATE_NORMAL;
                store.SetHighLight(b);
                UI.rightState.SetSelectedPage("normal");
                if (b) {
                    RefreshRightInfo(armorList[0][0]);
                }
                else if (armorList[0][1] != 0) {
                    (item.armorList.GetChildAt(1) as UI.components.UIStoreArmorItem).SetHighLight(true);
                    RefreshRightInfo(armorList[0][1]);
                }
                else {
                    UI.rightState.SetSelectedPage("empty");
                }            
            }
        }
        //展示装备--仅适用初始化和更换数据,开启数据监听system.data.close调用
        private void ArmorListShow() {
            UI.armorAvailableList.itemRenderer = RenderListItem;
            //由于装备中的装备放在list的第一个 这里强制最少列表内有三个item
            
            UI.armorAvailableList.numItems = armorList.Count>3?armorList.Count:3;
           
        }

        private void RenderListItem(Int32 index, GObject obj) {
            UIChangeArmorItem item = obj as UIChangeArmorItem;
            if (index < armorList.Count) {
                item.InitData(armorList[index], memoryId);
            }
        }
        //右侧界面属性更改--点击item更改;实时更改--仅适用于实时刷新;更改buffList,左上角状态,按钮,以及armorNow
        private void RefreshRightInfo(int id) {
            // Zero is a padding cell and changes nothing.
            if (id == 0) return;
           
            
            //取得信息
            //穿戴界面的刷新显示
            if (equipId != 0 && equipId != id) {
                //当前装备的
                nornera.proto.Armor oldArmor = Data.Inst.ArmorById(equipId);
                // This compares the equipped piece with another one. Each side's dictionary
                // gathers base addon buffs, gem buffs and a completed-suit bonus, keyed by buff
                // id. The buff list is rebuilt only when both pieces have addon entries.
                nornera.proto.Armor newArmor = Data.Inst.ArmorById(id);
                String endaid1 = oldArmor.aid;
                String endaid2 = newArmor.aid;
                if (Config.Inst.ArmorAddonHashList.Contains(endaid1) && Config.Inst.ArmorAddonHashList.Contains(endaid2)) {
                    List<config.ArmorAddon> oldArr = Config.Inst.ArmorAddonHashList[endaid1].Array;
                    List<config.ArmorAddon> newArr = Config.Inst.ArmorAddonHashList[endaid2].Array;

                    Dictionary<String, Buff> oldDic = new Dictionary<String, Buff>();
                    Dictionary<String, Buff> newDic = new Dictionary<String, Buff>();
                    oldArr.ForEach(x => {
                                  Buff b = new Buff(x.EffectValue,false,x.Buff);
                                        oldDic.Add(x.Buff,b);
                                   });
                    AddGemsBuff(ref oldDic,oldArmor.gems,false);
                    AddSuitBuff(ref oldDic, equipId,false);
                    newArr.ForEach(x => {
                                       Buff b = new Buff(x.EffectValue,true, x.Buff);
                                        newDic.Add(x.Buff,b);
                                   });
                    AddGemsBuff(ref newDic,newArmor.gems,true);
                    AddSuitBuff(ref newDic,id,true);
                    List<Buff> buffs = new List<Buff>();
                    // Buffs on both sides become the new-minus-old difference and are flagged as
                    // changed unless they are equal. Buffs only on the old side are negated and
                    // added as losses. Buffs only on the new side keep their full value, already
                    // flagged as changed. For example, old atk 10 and new atk 15 give +5; an
                    // old-only def 8 gives -8.
                    foreach (String s in oldDic.Keys) {
                        if (newDic.ContainsKey(s)) {
                           Buff old = oldDic[s];
                           Buff newb = newDic[s];
                            if (newb.value == old.value) {
                                newb.changeColor = false;
                            }
                            else {
                                newb.value = newb.value - old.value;
                                newb.changeColor = true;
                            }
                        }
                        else {
                            Buff oldB = oldDic[s];
                            oldB.changeColor = true;
                            oldB.value = -oldB.value;
                            newDic.Add(s,oldB);
                        }
                    }
                    Int32 increaseCount = 0;
                    List<Buff> newBuffs = new List<Buff>();
                    newBuffs.AddRange(newDic.Values);
                    //统一加成,由0高 排序
                    newBuffs.Reverse();
                    for (int j = 0; j < newBuffs.Count; j++) {
                        Buff buff = newBuffs[j];
                        if (!buff.changeColor) {
                            buffs.Add(buff);
                        }
                        else if (buff.value > 0) {
                            buffs.Insert(0, buff);
                            increaseCount++;
                        }
                        else {
                            buffs.Insert(increaseCount, buff);
                        }
                    }
                    buffChangeList = buffs;
                    UI.buffList.itemRenderer = delegate(int index, GObject obj) {
                        UIBuffLable buffLable = obj as UIBuffLable;
                        config.UserBuff config = Config.Inst.UserBuffHash[buffs[index].buffId];
                        UIUitls.Set(buffLable.buffName, config.Title);
                        Buff buff = buffs[index];
                        Single value = buff.value;
                        // A changed negative value is shown in red. An unchanged negative value is
                        // flipped to positive and shown in the initial color.
                        if (value<0) {
                            if (buff.changeColor) {
                                buffLable.colorState.SetSelectedPage("red");
                            }
                            else {
                                buffLable.colorState.SetSelectedPage("init");
                                value = -value;
                            }
                            UIUitls.Set(buffLable.buffValue, RoleCommon.Inst.ValueFormat(config.Type, value,false));
                        }
                        else{
                            if (buffs[index].changeColor) {
                                buffLable.colorState.SetSelectedPage("green");
                                UIUitls.Set(buffLable.buffValue, RoleCommon.Inst.ValueFormat(config.Type, value,true));
                            }
                            else {
                                buffLable.colorState.SetSelectedPage("init");
                                UIUitls.Set(buffLable.buffValue, RoleCommon.Inst.ValueFormat(config.Type, value,false));
                            }
                            
                        }
                    };
                    UI.buffList.numItems = 0;
                    UI.buffList.numItems = buffs.Count;

                    // Forces the list's bounds to be recalculated now rather than later.
                    UI.buffList.EnsureBoundsCorrect();
                }
            }
            else {
                //没有穿戴的
                nornera.proto.Armor armor = Data.Inst.ArmorById(id);
                // This branch is reached when nothing is equipped or when the equipped piece
                // itself is shown. With nothing equipped, buffs are shown green and include the
                // suit bonus; for the equipped piece, they are shown in the initial color.
                if (Config.Inst.ArmorAddonHashList.Contains(armor.aid)) {
                    Dictionary<String, Buff> dic = new Dictionary<String, Buff>();
                    List<config.ArmorAddon> tempList = Config.Inst.ArmorAddonHashList[armor.aid].Array;
                    tempList.ForEach(x => {
                                 Buff b = new Buff(x.EffectValue,false, x.Buff);
                                     dic.Add(x.Buff,b);
                                 });
                    AddGemsBuff(ref dic,armor.gems,false);
                    if (equipId==0) {
                        AddSuitBuff(ref dic, id, false);
                    }

                    List<Buff> buffList = new List<Buff>();
                    buffList.AddRange(dic.Values);
                    UI.buffList.itemRenderer = delegate(int index, GObject obj) {
                        UIBuffLable buffLable = obj as UIBuffLable;
                        buffLable.visible = true;
                        // Buff ids missing from UserBuffHash leave that label's text as it was.
                        if (Config.Inst.UserBuffHash.Contains(buffList[index].buffId)) {
                        config.UserBuff config = Config.Inst.UserBuffHash[buffList[index].buffId];
                        UIUitls.Set(buffLable.buffName, config.Title);
                            if (equipId==0) {
                                buffLable.colorState.SetSelectedPage("green");
                                UIUitls.Set(buffLable.buffValue, RoleCommon.Inst.ValueFormat(config.Type, buffList[index].value,true));
                            }
                            else if (equipId == id) {
                                buffLable.colorState.SetSelectedPage("init");
                                UIUitls.Set(buffLable.buffValue, RoleCommon.Inst.ValueFormat(config.Type, buffList[index].value,false));
                            }
                            }
                    };
                    UI.buffList.numItems = buffList.Count;
                    if (equipId!=0) {
                        // For the equipped piece, the suit bonus is added after the labels were
                        // filled, so it reaches buffChangeList rather than the labels drawn above.
                        AddSuitBuff(ref dic,id,false);
                    }
                    List<Buff> list = new List<Buff>();
                    list.AddRange(dic.Values);
                    buffChangeList = list;
                }
            }

            //右上角套装信息;
            nornera.proto.Armor currArmor = Data.Inst.ArmorById(id);
            String aid2 = currArmor.aid;
			if (Config.Inst.ArmorHash.Contains(aid2))
			{
				config.Armor config2 = Config.Inst.ArmorHash[aid2];
				if (!string.IsNullOrEmpty(config2.SuitId) && Config.Inst.ArmorSuitHash.Contains(config2.SuitId) && config2.Quality == "gold")
				{
					UI.suitState.SetSelectedPage("show");
					// The count is incremented as if this piece were worn. For example, owning 2
					// of a 4-piece suit shows "(3/4)", and the detail button stays grayed until
					// the two numbers match.
					Int32 haveArmorCount = RoleCommon.Inst.GetArmorSuitHaveNumByArmor(config2);
					haveArmorCount++;//假如穿上该装备
					int totalCount = 0;
					SuitDic.TryGetValue(config2.SuitId, out totalCount);
					UIUitls.Set(UI.suitTxt, Config.Inst.ArmorSuitHash[config2.SuitId].Name + "(" + haveArmorCount + "/" + totalCount + ")");
					UI.suitDetailButton.grayed = totalCount != haveArmorCount;
				}
				else
				{
					UI.suitState.SetSelectedPage("hide");
				}
			}
            //按钮是否显示
            UI.equipButton.visible = id != equipId;
            UI.unequipButton.visible = !UI.equipButton.visible;
            //展示是那个要装备的armorNow
            SetArmorNowShow(id);
        }

        //全体调用,更改每个item的高亮
        public void ClearSelection(Int32 id) {
            // Removes the highlight from every cell in every row; a nonzero id then refreshes the
            // right panel for that piece.
            GObject[] objs = UI.armorAvailableList.GetChildren();
            for (Int32 i = 0; i < objs.Length; i++) {
                UIChangeArmorItem item = objs[i] as UIChangeArmorItem;
                for (Int32 j = 0; j < item.armorList.numItems; j++) {
                    UI.components.UIStoreArmorItem store = item.armorList.GetChildAt(j) as UI.components.UIStoreArmorItem;
                    if (store!=null) {
                        store.SetHighLight(false);
                    }
                }
            }

            if (id != 0) {
                RefreshRightInfo(id);
                SetArmorNowShow(id);
            }
        }

        private void AddGemsBuff(ref Dictionary<String,Buff> dic,String gemIds,Boolean afterArmor) {
            //把宝石的buff也加上去
            
            String[] splitTemp = gemIds.Split(',');
            foreach (String s in splitTemp) {
                if (s != "0") {
                    config.Gem gem = Config.Inst.GemHash[s];
                   
                    if (!String.IsNullOrEmpty(gem.Buffs)) {
                        String[] buffs =gem.Buffs.Split(',');

                        // Buffs and EffectValues are paired by index. For example, Buffs "b1,b2"
                        // with EffectValues "5,2.5" add 5 to b1 and 2.5 to b2, summing into
                        // entries that already exist.
                        String[] effs = gem.EffectValues.Split(',');
                    
                        float f = 0;
                        for (int i=0;i<buffs.Length;i++) {
                            if (dic.ContainsKey(buffs[i])) {
                                Buff b = dic[buffs[i]];
                                // Invariant culture makes "2.5" parse the same on any device
                                // locale; values that fail to parse are skipped.
                                if (float.TryParse(effs[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) {
                                    b.value += f;
                                }
                            }
                            else {
                                if (float.TryParse(effs[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) {
                                    Buff b = new Buff(f, afterArmor,buffs[i]);
                                    dic.Add(buffs[i],b);
                                }
                            }
                        }    
                    }
                }
            }
        }
        //适用于添加套装信息Buff 在armorlist更改之后,右边装备操作前(判断连接buff)
        private void AddSuitBuff(ref Dictionary<String, Buff> dic, Int32 id, Boolean afterArmor) {
            // Adds the suit's bonus buffs only when the piece is gold, belongs to a known suit
            // and, counted as worn, completes it. For example, owning 3 of a 4-piece suit gives 3
            // + 1 == 4, so every suit addon is added or summed into dic.
            nornera.proto.Armor armor = Data.Inst.ArmorById(id);
            String textKey = armor.aid;
			if (Config.Inst.ArmorHash.Contains(textKey))
			{
				config.Armor config = Config.Inst.ArmorHash[textKey];
				if (!string.IsNullOrEmpty(config.SuitId) && Config.Inst.ArmorSuitHash.Contains(config.SuitId) && config.Quality == "gold")
				{
					Int32 haveCount = RoleCommon.Inst.GetArmorSuitHaveNumByArmor(config);
					haveCount++;//加上该装备
					int totalCount = 0;
					SuitDic.TryGetValue(config.SuitId, out totalCount);
					if (haveCount == totalCount)
					{
						List<ArmorSuitAddon> list = Config.Inst.ArmorSuitAddonHashList[config.SuitId].Array;
						foreach (ArmorSuitAddon addon in list)
						{
							if (dic.ContainsKey(addon.Buff))
							{
								Buff bu = dic[addon.Buff];
								bu.value += addon.EffectValue;
							}
							else
							{
								Buff bu = new Buff(addon.EffectValue, afterArmor, addon.Buff);
								dic.Add(addon.Buff, bu);
							}
						}
					}
				}
			}
        }


        //点击穿脱或者数据更改--调用
        private void SetState(String state) {
            // Sets the EquipState page directly.
            UI.EquipState.selectedPage = state;
        }

        private void SetArmorNowShow(Int32 id) {
            // Fills the armorNow preview. In memory mode its dress tip marks the piece the memory
            // holds for this slot; otherwise it marks the piece's @using flag.
            nornera.proto.Armor nowArmor = Data.Inst.ArmorById(id);
            config.Armor config = Config.Inst.ArmorHash[nowArmor.aid];
            UI.armorNow.armorState.SetSelectedPage("notEmpty");
            UI.armorNow.SetArmorData(id);
            
            if (isPreArmor) {
                ArmorMemory memory = Data.Inst.ArmorMemoryById(memoryId);
                Int32 memoryIdArmor = RoleCommon.Inst.GetArmorMemoryIdByPosition(position, memory);
                if (memoryIdArmor != 0 && memoryIdArmor == id) {
                    UI.armorNow.DressTipShow(true);
                }
                else {
                    UI.armorNow.DressTipShow(false);
                }
            }
            else {
                UI.armorNow.DressTipShow(nowArmor.@using);
            }
            UI.armorNow.touchable = false;
            UI.armorNow.LevelMeet((config.UserLevelLimit <= Data.Inst.User.level));
            // This is where armorId follows the selection, which the equip, unequip and gem
            // buttons then use.
            armorId = id;
            //装备名称--背景
            UIUitls.Set(UI.armorName, config.Name);
            UI.colorState.SetSelectedPage(config.Quality);
            if (config.UserLevelLimit <= Data.Inst.User.level) {
                UI.levelState.SetSelectedPage("notLimit");
            }
            else {
                // Pieces above the user's level show their limit as "Lv." followed by the number.
                UIUitls.Set(UI.limitLevel, "Lv."+config.UserLevelLimit);
                UI.levelState.SetSelectedPage("limit");
            }
            
            
        }

        /// <summary>
        /// Sets the EquipState page, then rebuilds the grid and reselects the first cell.
        /// </summary>
        public void RefreshDataUnequip(String state) {
            SetState(state);
            InitListData();
        }
        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }

       
        protected override void SetData() {
            // Each data refresh rebuilds the whole grid and reselects its first usable cell.
            InitListData();
        }

        protected override DataType[] DataInterests() {
            // The view follows both owned armors and armor memories, because memory mode reads its
            // slot piece from the memory.
            return new[] { DataType.ARMORS ,DataType.ARMOR_MEMORYS};
        }
    }
}
