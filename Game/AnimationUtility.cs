/*
 * Draws a texture centred on screen with its alpha ramped over a duration. Callers keep the
 * returned elapsed time and pass it back on each GUI call; the value stops at durationInSeconds.
 */
using UnityEngine;
public class AnimationUtility
{
    public static float FadeIn(Texture texture, float val, float durationInSeconds)
    {
        float value = Time.deltaTime + val;
        // With a duration of 2 and 1 second elapsed, delta is 0.5, so FadeIn draws at alpha 0.5
        // and FadeOut at 1 - 0.5.
        float delta = (value >= durationInSeconds ? 1f : value / durationInSeconds);

        Color oldcolor = GUI.color;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, delta);
        GUI.DrawTexture(new Rect((Screen.width - texture.width) / 2, (Screen.height - texture.height) / 2, texture.width, texture.height), texture);
        // Restoring the color keeps the tint off later GUI draws.
        GUI.color = oldcolor;

        return (value >= durationInSeconds ? durationInSeconds : value);
    }

    public static float FadeOut(Texture texture, float val, float durationInSeconds)
    {
        float value = Time.deltaTime + val;
        float delta = (value >= durationInSeconds ? 1f : value / durationInSeconds);

        Color oldcolor = GUI.color;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1f-delta);
        GUI.DrawTexture(new Rect((Screen.width - texture.width) / 2, (Screen.height - texture.height) / 2, texture.width, texture.height), texture);

        GUI.color = oldcolor;
        return (value >= durationInSeconds ? durationInSeconds : value);
    }
}
