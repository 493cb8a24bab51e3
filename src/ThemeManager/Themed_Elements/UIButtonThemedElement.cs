/*
 * Colours a button's text or graphic with element while button.interactable is true and with
 * disabledElement otherwise. The choice is made only when RefreshTheme runs, so a change of
 * interactable needs another refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonThemedElement : UIThemedElement {

    public DTheme.ThemeElement disabledElement;

    public UIButton button;

	public override void RefreshTheme() {
        if (graphic != null) {
            if (button.interactable) {
                graphic.color = DTheme.Current.GetColorForTheme(element);
            } else {
                graphic.color = DTheme.Current.GetColorForTheme(disabledElement);
            }
        } else if (font != null) {
            if (button.interactable) {
                font.color = DTheme.Current.GetColorForTheme(element);
            } else {
                font.color = DTheme.Current.GetColorForTheme(disabledElement);
            }
        }
    }

}
