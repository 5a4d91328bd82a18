using UnityEngine;
public class PlayerScenesManage : MonoBehaviour
{
    public string Scenesname;
    // Start is called before the first frame update
    void Start()
    {
        // Scenesname must be a key in the BGM dictionary, or the lookup throws on Start.
        SoundManage.Instance.PlayBgm(SoundDataDict.soundDatadict_Bgm[Scenesname]);
    }

}
