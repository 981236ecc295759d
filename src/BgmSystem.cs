using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BgmSystem : MonoBehaviour
{
    public static BgmSystem instance;

    // Start is called before the first frame update
    private void Start()
    {
        // The first instance survives scene loads; any later copy destroys itself, so only one
        // remains.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
