/*
 * Shows a status badge whose icon comes from the "building" package, a resource, a soldier type or
 * an armor config, and then animates it. For the "free" status it builds a looping DOTween
 * sequence that mirrors the "icon" child by tweening its scaleX from 1 to -1 and back. Every other
 * initializer resets scaleX, kills that sequence and plays transition "t0" instead. The sequence
 * and freeAniStoped are shared by InitWithStatus, StopFreeAni and Dispose, so calling "free" again
 * while the flip still plays does nothing.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using nornera.proto;
namespace UI.building
{
    public class UIStatusIcon : GLabel
    {
        /// <summary>
        /// Looping flip for the "free" status; null until the first "free" call, and still
        /// referenced after it is killed.
        /// </summary>
        private Sequence sequence = null;
        /// <summary>
        /// Set when the sequence is killed, so the next "free" call rebuilds it even though the
        /// reference is not null.
        /// </summary>
        private bool freeAniStoped = false;
        public Transition t0;
        public const string URL = "ui://ckpnh6tdn95822k";

        public UIStatusIcon()
        {

        }

        /// <summary>
        /// Does nothing before the first "free" call, because there is no sequence to kill yet.
        /// </summary>
        private void StopFreeAni()
        {
            if (this.sequence != null)
            {
                this.sequence.Kill();
                this.freeAniStoped = true;
            }
        }
        private void PlayAni()
        {
            Transition t = this.GetTransition("t0");
            // A transition that is already playing is left alone, so repeated inits don't restart
            // it.
            if (!t.playing)
            {
                System.Random random = new System.Random();
                // Plays forever (-1 times) after a random delay of 0 to 4 from random.Next() % 5,
                // so icons created together don't pulse in step.
                t.Play(-1, random.Next() % 5, null);
            }
        }

        public void InitWithStatus(string status)
        {
            this.icon = UIPackage.GetItemURL("building", status);
            GObject obj = this.GetChild("icon");
            if (status == "free")
            {
                // Only a live, unkilled flip is kept; otherwise a new sequence replaces the old
                // reference.
                if (this.freeAniStoped == false && this.sequence != null && this.sequence.IsPlaying() == true)
                {
                    return;
                }
                obj.scaleX = 1f;
                // A centred pivot makes a negative scaleX mirror the icon in place rather than
                // about its left edge.
                obj.SetPivot(0.5f, 0.5f);
                this.sequence = DOTween.Sequence();
                float s = 1f;
                // First half: wait 2, then tween a local float from 1 to -1 over 2 and copy it to
                // obj.scaleX on every update.
                sequence.Append(DOTween.To(() => s, x => s = x, -1, 2).OnUpdate(() => obj.scaleX = s).SetDelay(2));
                float s02 = -1f;
                // Second half: -1 back to 1 over 2 with no delay, so one loop is 2 + 2 + 2 long.
                sequence.Append(DOTween.To(() => s02, x => s02 = x, 1, 2).OnUpdate(() => obj.scaleX = s02));
                sequence.SetLoops(int.MaxValue);
                this.freeAniStoped = false;
            }
            else
            {
                // Clears any mirrored scale left by an interrupted flip before the transition
                // takes over.
                obj.scaleX = 1f;
                this.StopFreeAni();
                this.PlayAni();
            }
        }
        public void InitWithResource(string resourceId)
        {
            this.icon = UIPackage.GetItemURL("building", resourceId);
            GObject obj = this.GetChild("icon");
            obj.scaleX = 1f;
            this.StopFreeAni();
            this.PlayAni();
        }
        public void InitWithSoldier(string sid)
        {
            config.Soldier ss = config.Config.Inst.SoldierHash[sid];
            // The soldier's Type is used as the item name inside the "building" package.
            this.icon = UIPackage.GetItemURL("building", ss.Type);
            GObject obj = this.GetChild("icon");
            obj.scaleX = 1f;
            this.StopFreeAni();
            this.PlayAni();
        }
        public void InitWithArmor(string aid)
        {
            config.Armor ss = config.Config.Inst.ArmorHash[aid];
            // Falls back to the armor id as the icon name when the config Icon is empty.
            string iconPrefab = string.IsNullOrEmpty(ss.Icon) ? aid : ss.Icon;
            this.icon = UIUitls.IconPath("Armors", iconPrefab);
            GObject obj = this.GetChild("icon");
            obj.scaleX = 1f;
            this.StopFreeAni();
            this.PlayAni();
        }
        override public void Dispose()
        {
            // Kills the tween first, so its update callbacks no longer write to the icon child
            // after disposal.
            this.StopFreeAni();
            base.Dispose();
        }
        public static UIStatusIcon CreateInstance()
        {
            // Registers this namespace's package before CreateObject looks up "StatusIcon" in
            // "building".
            manager.UIManager.Inst.AddPackage(typeof(UIStatusIcon).Namespace);
            return (UIStatusIcon)UIPackage.CreateObject("building", "StatusIcon");
        }
        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            t0 = this.GetTransitionAt(0);
        }
    }
}
