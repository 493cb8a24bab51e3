/*
 * Sets the start colour of the sibling ParticleSystem to the theme colour for element; particles
 * already emitted keep their colour.
 */
using UnityEngine;

public class ParticleSystemThemedElement : ThemedElement {

    private ParticleSystem ps;

    protected override bool GetGraphic() {
        ps = GetComponent<ParticleSystem>();
        return (ps != null);
    }

    public override void RefreshTheme() {
        if (ps != null) {
            ps.startColor = DTheme.Current.GetColorForTheme(element);
        }
    }

}
