/*
 * Themes a UI element, preferring a TextMeshProUGUI on the object and falling back to any other
 * Graphic. When text is found, graphic stays null, so RefreshTheme colours the text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIThemedElement : ThemedElement {

    protected Graphic graphic;
    protected TextMeshProUGUI font;

    protected override bool GetGraphic() {
        font = GetComponent<TextMeshProUGUI>();
        if (font == null) {
            graphic = GetComponent<Graphic>();
            return (graphic != null);
        } else {
            return true;
        }
    }

    public override void RefreshTheme() {
        if (graphic != null) {
            graphic.color = DTheme.Current.GetColorForTheme(element);
        } else if (font != null) {
            font.color = DTheme.Current.GetColorForTheme(element);
        }
    }

}
