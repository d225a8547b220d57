/// <summary>
/// Serializable so Unity can serialize it as data.
/// </summary>
[System.Serializable]
public class OneSceneState
{
    public bool state;
    public bool haveInto;
    public string sceneName = string.Empty;
    public string tiShi = string.Empty;
    public string MoRenTiShi = string.Empty;
}
