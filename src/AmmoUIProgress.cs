/// <summary>
/// Pairs a weapon type with its ammo widget and defines do-nothing ShowProgress hooks for widgets
/// to override.
/// </summary>
[System.Serializable]
public class AmmoClipBar {
    public WEAPON_TYPE type;
    public AmmoUIProgress clipBar;
}

public class AmmoUIProgress : UnityEngine.MonoBehaviour {

    public virtual void ShowProgress (float progress) {

    }
    public virtual void ShowProgress (float progress, int clip) {

    }
}
