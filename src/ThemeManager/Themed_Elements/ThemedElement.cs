/*
 * Base for components coloured by the theme: Awake asks the subclass to find its target, then
 * applies the theme once.
 */
using UnityEngine;

public abstract class ThemedElement : MonoBehaviour {

    public DTheme.ThemeElement element;

    protected abstract bool GetGraphic();

    public abstract void RefreshTheme();


    protected virtual void Awake() {
        // Without a target the component is logged, disabled and destroyed before any
        // RefreshTheme.
        if (!GetGraphic()) {
            Debug.LogError("Graphic could not be found for ThemedElement: " + this.name);
            enabled = false;
            Destroy(this);
            return;
        }

        RefreshTheme();
    }

}
