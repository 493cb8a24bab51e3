/*
 * Sets the shared material's main colour to the theme colour of element, so every renderer using
 * that material changes; without a renderer and material the base Awake removes this component.
 */
using UnityEngine;

public class RendererThemedElement : ThemedElement {

    protected Material m;

    protected override bool GetGraphic() {
        Renderer r = GetComponent<Renderer>();
        if (r != null && r.sharedMaterial != null) {
            m = r.sharedMaterial;
            return true;
        }
        return false;
    }

    public override void RefreshTheme() {
        if (m != null) {
            m.color = DTheme.Current.GetColorForTheme(element);
        }
    }

}
