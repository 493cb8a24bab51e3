/*
 * Tints only this SpriteRenderer with the theme colour of element; without a SpriteRenderer the
 * base Awake removes the component.
 */
using UnityEngine;

public class SpriteRendererThemedElement : ThemedElement {

    private SpriteRenderer sr;

    protected override bool GetGraphic() {
        sr = GetComponent<SpriteRenderer>();
        return (sr != null);
    }

    public override void RefreshTheme() {
        if (sr != null) {
            sr.color = DTheme.Current.GetColorForTheme(element);
        }
    }

}
