/*
 * Settings panel that mirrors five LocalData flags onto check buttons and writes them back when a
 * button is toggled. BeforeData calls InitialOptions to set each button from its stored flag.
 * Handle installs one onChanged handler per button; each handler stores the flag and applies any
 * side effect. Every flag is stored as 0 when its button is selected and as 1 when it is cleared,
 * so a stored 0 shows the option switched on. Music and sound changes take effect at once, and the
 * VIP flag also asks an open chat view to redraw.
 */
using UnityEngine;
using manager;
using FairyGUI;
using config;
using data;
using nornera.proto;

namespace UI.set {
public class OptionsInfoView : BaseView<UIOptionsInfo> {
    public OptionsInfoView() {

    }

    protected override UIOptionsInfo InitUI() {
        return UIOptionsInfo.CreateInstance();
    }

    protected override void Handle()
    {
        base.Handle();

        // Clearing the music box stores 1 and stops background music. Checking it stores 0 and
        // restarts playback, which matches the 0-means-selected rule in InitialOptions.
        UI.musicOp.checkButton.onChanged.Set(() => {
            if (!UI.musicOp.checkButton.selected)
            {
                LocalData.Inst.MusicBgMute = 1;
                BackgroudMusicControl.Inst.StopMusic();
            }
            else
            {
                LocalData.Inst.MusicBgMute = 0;
                BackgroudMusicControl.Inst.PlayMusic();
            }
        });

        // Sound effects are muted by setting the global FairyGUI sound volume to 0, not by
        // stopping single sounds. Checking the box again restores full volume, 1.
        UI.soundOp.checkButton.onChanged.Set(() => {
            if (!UI.soundOp.checkButton.selected)
            {
                LocalData.Inst.MusicEffectMute = 1;
                GRoot.inst.soundVolume = 0;
            }
            else
            {
                LocalData.Inst.MusicEffectMute = 0;
                GRoot.inst.soundVolume = 1;
            }
        });

        UI.showVipOp.checkButton.onChanged.Set(() => {
            if (!UI.showVipOp.checkButton.selected)
            {
                LocalData.Inst.ShowVipInChat = 1;
            }
            else
            {
                LocalData.Inst.ShowVipInChat = 0;
            }

            // Only a chat view that is already open is asked to rebuild its messages so the new
            // VIP setting shows. If no chat view is open, nothing more happens here.
            chat.ChatView chatView = UIManager.GetOpenedView<chat.ChatView>();
            if (chatView != null) {
                chatView.SetChatDatas(true);
            }
        });

        UI.confirmCostOp.checkButton.onChanged.Set(() => {
            if (!UI.confirmCostOp.checkButton.selected)
            {
                LocalData.Inst.ShowCostConfirm = 1;
            }
            else
            {
                LocalData.Inst.ShowCostConfirm = 0;
            }
        });

        // Only the flag is stored here; this handler applies no quality change itself.
        UI.qualityOp.checkButton.onChanged.Set(() => {
            if (!UI.qualityOp.checkButton.selected)
            {
                LocalData.Inst.ScreenHighQuality = 1;
            }
            else
            {
                LocalData.Inst.ScreenHighQuality = 0;
            }
        });
    }

    protected override void SetData() {
        
    }

    protected override void BeforeData()
    {
        base.BeforeData();
        InitialOptions();
    }

    private void InitialOptions()
    {
        // Each selected state is value == 0, the reverse of how the handlers write the flags. Any
        // nonzero stored value, not only 1, shows the box cleared.
        int value = LocalData.Inst.MusicBgMute;
        UI.musicOp.checkButton.selected = value == 0;
        value = LocalData.Inst.MusicEffectMute;
        UI.soundOp.checkButton.selected = value == 0;
        UI.showVipOp.checkButton.selected = LocalData.Inst.ShowVipInChat == 0;
        UI.confirmCostOp.checkButton.selected = LocalData.Inst.ShowCostConfirm == 0;
        UI.qualityOp.checkButton.selected = LocalData.Inst.ScreenHighQuality == 0;
    }
}
}
