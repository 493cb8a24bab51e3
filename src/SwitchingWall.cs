/*
 * One wall piece that is either safe (bouncy material, bouncy layer, slightly larger collider) or
 * deadly (plain wall material, wall layer). Levels choose the state by wall and piece index or
 * directly with a flag. The layer ids are looked up once and shared by all instances.
 */
using UnityEngine;

public class SwitchingWall : MonoBehaviour
{
    protected static int layerWall = -1;
    protected static int layerBouncy;

    protected MeshRenderer mr;
    public int wallIndex;
    public int indexWithinWall;
    public int totalIndex;
    BoxCollider2D bc;

    protected virtual void Awake()
    {
        mr = GetComponent<MeshRenderer>();
        bc = GetComponent<BoxCollider2D>();

        // -1 marks the layers as not yet resolved, so the name lookups run only once.
        if (layerWall == -1)
        {
            layerWall = LayerMask.NameToLayer("Wall");
            layerBouncy = LayerMask.NameToLayer("BouncyWall");
        }
    }

    public void SetColor(int wall, int piece, int pieceMax)
    {
        // Same target rule as the coloured walls: the chosen piece, or any piece at or past
        // pieceMax, on the chosen wall.
        if ((wallIndex == wall) && ((indexWithinWall >= pieceMax) || (indexWithinWall == piece)))
        {
            SetColor(true);
        }
        else
        {
            SetColor(false);
        }
    }

    public void SetColor(bool safe)
    {
        mr.sharedMaterial = safe ? Assets.Instance.bouncyWallMaterial : Assets.Instance.wallMaterial;
        SetLayer(safe);
    }

    protected void SetLayer(bool safe)
    {
        gameObject.layer = safe ? layerBouncy : layerWall;
        // Safe pieces get a 1.1 collider instead of 1.
        bc.size = safe ? bcSafe : bcUnsafe;
    }

    static Vector2 bcSafe = new Vector2(1.1f, 1.1f);
    static Vector2 bcUnsafe = new Vector2(1f, 1f);
}
