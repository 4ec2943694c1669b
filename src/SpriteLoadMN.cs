using System.Collections.Generic;
using UnityEngine;

public class SpriteLoadMN : MonoBehaviour
{
    /// <summary>
    /// Image list kept on this component; other code reaches it through the GameData reference set
    /// in Awake.
    /// </summary>
    public List<Sprite> _homeSprite = new List<Sprite>();

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Registers this instance in Awake so it is reachable before any Start runs; a later
        // instance replaces the reference.
        GameData.Instance._spriteLoadMN = this;
    }
}
