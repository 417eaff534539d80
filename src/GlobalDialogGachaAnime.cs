/*
 * Runs the gacha animation dialog. It starts a sound effect on Start, and on a button click it
 * forwards the click and stops the sound. Once the animation stops, it sends SKIP_ANIMATION to the
 * receiver, and endEvent makes sure this is sent only once.
 */
using UnityEngine;

public class GlobalDialogGachaAnime : GlobalDialogBase
{
    private bool endEvent;

    public Animation gachaanimation;

    private AudioSource seGachagacha;

    private void Start()
    {
        seGachagacha = SoundManager.PlaySE("se24");
    }

    public override void DialogButtonClicked(GlobalDialogButton.ButtonType type)
    {
        messageReceiver.GlobalDialogButtonClicked(base.gameObject, type);
        seGachagacha.Stop();
    }

    private void Update()
    {
        if (!gachaanimation.isPlaying && !endEvent)
        {
            endEvent = true;
            messageReceiver.GlobalDialogButtonClicked(base.gameObject, GlobalDialogButton.ButtonType.SKIP_ANIMATION);
        }
    }
}
