/*
 * A singleton that pauses gameplay by setting Time.timeScale to 0, opening the pause page as a
 * modal if it is hidden, and optionally blocking sound. Resume always unblocks sound, but it sets
 * timeScale back to 1 only when the game control mode is NotPlaying.
 */
using UnityEngine;

public class PauseManager : Singleton<PauseManager>
{
    private bool mActivity = true;
    public PauseManager(){}

    public virtual void Pause()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
        {
            Time.timeScale = 0;

            UipGamePause gamePauseUi = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
            if( gamePauseUi && !gamePauseUi.IsVisible() )
                gamePauseUi.ShowModal();
            // PauseWithOutSound differs only by leaving out this call, so sound keeps playing
            // under its pause.
            Singleton<SoundManager>.Instance().SetBlock(true);
        }
    }

    public virtual void PauseWithOutSound()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
        {
            Time.timeScale = 0;

            UipGamePause gamePauseUi = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
            if (gamePauseUi && !gamePauseUi.IsVisible())
                gamePauseUi.ShowModal();
        }
    }

    public virtual void Resume()
    {
        // Whatever the mode, Resume still calls SetBlock(false) below.
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.NotPlaying)
            Time.timeScale = 1;

        Singleton<SoundManager>.Instance().SetBlock(false);
    }

    public virtual void SetActivity(bool active)
    {
        mActivity = active;
        // UpdateUI has an empty body in this class, so here SetActivity only stores the flag.
        UpdateUI();
    }

    public virtual bool IsActivity()
    {
        return mActivity;
    }

    public virtual void UpdateUI()
    {
    }
}
