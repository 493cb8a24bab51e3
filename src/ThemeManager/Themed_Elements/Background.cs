/*
 * Themed background whose material scrolls two texture layers at different rates as the object
 * moves, giving a parallax effect, and takes its three colours from the current theme.
 */
using UnityEngine;

public class Background : ThemedElement
{
    [SerializeField]
    Vector2 topParallaxAmount = new Vector2(0.9f, 0.2f);
    [SerializeField]
    Vector2 midParallaxAmount = new Vector2(0.45f, 0.1f);
    [SerializeField]
    protected DTheme.ThemeElement element2;

    Material material;

    protected override void Awake()
    {
        // sharedMaterial is edited directly, so every renderer using this material sees the
        // offsets, textures and colours.
        material = GetComponent<MeshRenderer>().sharedMaterial;
        base.Awake();
    }

    Vector3 tempPosition;
    Vector2 tempOffset;

    void Update()
    {
        tempPosition = transform.position;
        // Example: a position of (100, 50) becomes (1, 0.5), giving a top offset of (0.9, 0.1) and
        // a mid offset of (0.45, 0.05); z is ignored.
        tempPosition *= 0.01f;

        tempOffset = Vector2.Scale(tempPosition, topParallaxAmount);
        material.SetTextureOffset("_MainTex1", tempOffset);

        tempOffset = Vector2.Scale(tempPosition, midParallaxAmount);
        material.SetTextureOffset("_MainTex2", tempOffset);
    }

    public void SetBackgroundTexture(DataTypes.Backgrounds background)
    {
        // Skips the load when the first layer already shows a texture named after the background
        // id; otherwise both layers receive the same texture.
        if (material.GetTexture("_MainTex1") != null && material.GetTexture("_MainTex1").name == background.id)
            return;

        var texture = Resources.Load<Texture2D>("Textures/BG/" + background.id);
        material.SetTexture("_MainTex1", texture);
        material.SetTexture("_MainTex2", texture);
    }

    protected override bool GetGraphic()
    {
        return material != null;
    }

    public override void RefreshTheme()
    {
        var color = DTheme.Current.GetColorForTheme(element);
        var color2 = DTheme.Current.GetColorForTheme(element2);
        material.SetColor("_Color", color);
        // The mid layer uses the halfway blend between the two theme colours.
        material.SetColor("_MidColor", Color.Lerp(color, color2, 0.5f));
        material.SetColor("_FrontColor", color2);
    }
}
