/// <summary>
/// Base level record: an id and the name of its prefab.
/// </summary>
public class DSetLevel
{
    public string id;
    public string prefabName;
}
