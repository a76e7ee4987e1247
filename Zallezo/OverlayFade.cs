/*
 * Controls a full-screen overlay panel through a singleton. The panel is found lazily and cached,
 * and starts fully opaque at Awake. FadeOut tweens its alpha to 0, revealing the scene behind it,
 * and FadeIn tweens it back to 1.
 */
using UnityEngine;

namespace Zallezo
{
public class OverlayFade : MonoBehaviourSingleton<OverlayFade> {
    UIPanel _panel;

    UIPanel panel
    {
        get{
            // The panel is looked up once, then cached.
            if(_panel == null)
            {
                _panel = gameObject.GetComponent<UIPanel>();
            }

            return _panel;
        }
    }

    // Use this for initialization
    public void Awake () {        
        panel.alpha = 1.0f;
	}
	
    public static void FadeOut(float time)
    {
        // Both static methods go through the singleton instance, so an OverlayFade must exist in
        // the scene.
        TweenAlpha.Begin(MonoBehaviourSingleton<OverlayFade>.Instance.panel.gameObject, time, 0.0f);
    }

    public static void FadeIn(float time)
    {
        TweenAlpha.Begin(MonoBehaviourSingleton<OverlayFade>.Instance.panel.gameObject, time, 1.0f);
    }
}
}
