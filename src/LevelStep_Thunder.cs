/*
 * A level step that names the "thunder" audio clip with no extra delay, then flickers the scene's
 * ambient light at random for about one second after it starts, restores the colour captured in
 * Init, and reports itself done.
 */
using UnityEngine;

public class LevelStep_Thunder : LevelStep
{
    private Color originalAmbientColor;

    public LevelStep_Thunder() : base(null) {
        audioClipName = "thunder";
        delayFromAudioClip = 0f;
    }

    public override void Init() {
        base.Init();
        // This must be captured before isAccomplished first changes the light, because the final
        // restore writes this value back.
        originalAmbientColor = RenderSettings.ambientLight;
    }

    public override bool isAccomplished() {
        if (initTime == float.MaxValue) return false;
        if (Time.time - initTime > 1f) {
            RenderSettings.ambientLight = originalAmbientColor;
            return true;
        }
        //Lighten ambient
        float amount = Random.Range(0f, 1f);
        // Subtracting the same random amount from white gives a grey, e.g. 0.3 gives RGB 0.7; each
        // call picks a new level, so the light flickers every time the step is polled.
        RenderSettings.ambientLight = Color.white - new Color( amount, amount, amount );
        return false;
    }

}
