/*
 * A label showing the player's union coin balance next to the union coin resource icon. Text
 * styling and icon setup happen on the first Init call only, and each Init call re-reads the
 * balance, so calling Init again refreshes the number.
 */
namespace UI.components
{
    public class UIUnionCoinLabel : FairyGUI.GComponent
    {
        private bool _init;
        public FairyGUI.GLabel unionCoinIcon;
        public FairyGUI.GLabel number;

        public const string URL = "ui://p6z618ofti635p";

        public UIUnionCoinLabel()
        {
        }

        public void Init()
        {
            if (!_init)
            {
                // The number label is a component whose inner "title" text field gets bold text
                // and a 2-pixel black stroke.
                var textComponent = this.GetChild("number").asCom.GetChild("title").asTextField;
                textComponent.textFormat.bold = true;
                textComponent.stroke = 2;
                textComponent.strokeColor = new UnityEngine.Color(0, 0, 0);
                ((UIResourceIcon)this.unionCoinIcon).InitWithRid(global::config.Config.Inst.ResourceIds.UnionCoinsId);
                _init = true;
            }

            // Runs on every call, outside the _init guard, so the shown balance follows the
            // current user resource data.
            UIUitls.Set(number, global::data.Data.Inst.UserResource.unionCoins);
        }

        public static UIUnionCoinLabel CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionCoinLabel).Namespace);
            return (UIUnionCoinLabel)FairyGUI.UIPackage.CreateObject("components", "UnionCoinLabel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            unionCoinIcon = (FairyGUI.GLabel)this.GetChildAt(1);
            number = (FairyGUI.GLabel)this.GetChildAt(2);
        }
    }
}
