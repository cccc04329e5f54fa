/*
 * Plays UI and effect sounds loaded by path from Resources, and each entry point returns early
 * whenever LocalData's MusicEffectMute flag is nonzero. Button sounds are attached to a FairyGUI
 * button, while one-shot sounds play through GRoot; the default button clip is loaded once and
 * then cached.
 */
using UnityEngine;
using FairyGUI;
using data;

public static class MusicUtils
{
    public static void SetButtonSound(GButton button, string soundName, bool isEffect = false)
    {
        if (LocalData.Inst.MusicEffectMute != 0)
        {
            return;
        }
        // The flag picks the folder: "click" with isEffect true loads "Sound/effects/click",
        // otherwise "Sound/button/click". If no clip is found, the button's sound stays unchanged.
        string fname=(isEffect ? SOUND_EFFECT_PREFIX : SOUND_BUTTON_PREFIX) + soundName;
        AudioClip clip = Resources.Load<AudioClip>(fname);
        if (clip != null)
        {
            button.sound = new NAudioClip(clip);
        }
    }

    static AudioClip _defaultAudioClip = null;
    public static void PlayDefaultSound()
    {
        if (LocalData.Inst.MusicEffectMute != 0)
        {
            return;
        }
        // The clip is cached after the first successful load, while a failed load is tried again
        // on the next call.
        if (_defaultAudioClip == null)
        {
            _defaultAudioClip = Resources.Load<AudioClip>(SOUND_BUTTON_PREFIX + "default");
        }
        if (_defaultAudioClip != null)
        {
            GRoot.inst.PlayOneShotSound(_defaultAudioClip, 1f);
        }
    }

    public static void PlaySound(string soundName, float soundVolume = 1.0f)
    {
        if (LocalData.Inst.MusicEffectMute != 0)
        {
            return;
        }
        string fname = SOUND_EFFECT_PREFIX + soundName;
        AudioClip clip = Resources.Load<AudioClip>(fname);
        if (clip != null)
        {
            GRoot.inst.PlayOneShotSound(clip, soundVolume);
        }
    }

    static readonly string SOUND_BUTTON_PREFIX = "Sound/button/";
    static readonly string SOUND_EFFECT_PREFIX = "Sound/effects/";
}
