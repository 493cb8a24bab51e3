/*
 * Writes the theme colour to the _TintColor property of the renderer's shared material, which
 * changes every renderer sharing that material. A missing renderer or material makes the base
 * Awake remove the component.
 */
using UnityEngine;

public class ParticleThemedElement : ThemedElement {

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
            m.SetColor("_TintColor", DTheme.Current.GetColorForTheme(element));
        }
    }

}
