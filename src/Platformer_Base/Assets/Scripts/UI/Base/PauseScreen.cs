/*
 * Shows or hides a pause overlay. Input on the root canvas group changes at once. The look then
 * either snaps to full or zero alpha, or comes from the tweens of the child elements.
 */
using UnityEngine;

public class PauseScreen : FullScreenElement
{
    public CanvasGroup rootCanvasGroup;

    public bool isActive = false;

    public void ShowPauseScreen(bool visible, bool instant = false)
    {
        Debug.Log("SHOW PAUSE SCREEN " + visible + instant);

        isActive = visible;

        rootCanvasGroup.interactable = visible;
        rootCanvasGroup.blocksRaycasts = visible;

        if(instant)
        {
            rootCanvasGroup.alpha = visible ? 1 : 0;
        }
        else
        {
            TweenableElement[] globalTweeners = GetComponentsInChildren<TweenableElement>();
            foreach (TweenableElement te in globalTweeners)
            {
                // Showing plays the child tweens forward and hiding plays them in reverse, so one
                // set of tweens serves both directions.
                te.BeginTween(! visible);
            }
        }
    }
}
