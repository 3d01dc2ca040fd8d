using UnityEngine;

public class TombMultiplayer : Photon.MonoBehaviour {

    public PhotonView m_PhotonView;

    public SpriteRenderer imageTomb;

    protected const string PATH_ARMOUR = "ARMOUR_PLAYER/";

    public string tombName = string.Empty;

	// Use this for initialization
	void Start () 
    {
        // Falls back to the PhotonView on this object when none is assigned.
        if (m_PhotonView == null)
        {
            m_PhotonView = GetComponent<PhotonView>();
        }
	}

    public void setImage(string tombName)
    {
        imageTomb.sprite = getSprite(tombName);
        this.tombName = tombName;

        // AllBuffered also replays the call to players who join later, and runs it on the sender
        // too.
        m_PhotonView.RPC("setImageTomb", PhotonTargets.AllBuffered, tombName);
    }

    [PunRPC]
    public void setImageTomb(string tombName)
    {
        imageTomb.sprite = getSprite(tombName);
    }

    /// <summary>
    /// this method loads the sprites of the directory ARMOUR_PLAYER named like the
    /// sprite without its index and returns the one with the given name
    /// </summary>
    public Sprite getSprite(string nameOfSprite)
    {

        // Names shorter than two characters and names with no matching sprite both throw inside
        // this block and end as null.
        try
        {
            /*get the name removing the index*/
            string subDirectory = nameOfSprite.Remove(nameOfSprite.Length - 2);

            // Loads from ARMOUR_PLAYER plus the name without its last two characters, so a
            // 6-character name uses its first 4.
            Sprite[] armours = Resources.LoadAll<Sprite>(PATH_ARMOUR + subDirectory);

            string[] names = new string[armours.Length];

            for (int i = 0; i < names.Length; i++)
            {
                names[i] = armours[i].name;
            }

            Sprite sprite = armours[System.Array.IndexOf(names, nameOfSprite)];

            return sprite;
        }
        catch (System.Exception)
        {

            return null;
        }

    }
	
}
