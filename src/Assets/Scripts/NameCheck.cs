/*
 * Trigger around the local player. When another player's collider enters, it creates a name label
 * under Parent and keys it to that player's view ID. Labels with that view ID are destroyed when
 * the player leaves. Items that enter are woken, and items that leave go back to rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameCheck : MonoBehaviour
{
    public GameObject Tex;
    public GameObject Parent;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && !other.GetComponent<PhotonView>().isMine)
        {
            // The label is created with a fixed tilt, and its scale is reset to 1 after SetParent,
            // which keeps world scale by default.
            GameObject clone = Instantiate(Tex, Vector3.zero, Quaternion.Euler(4, 28, 10));
            clone.GetComponent<RectTransform>().SetParent(Parent.transform);
            clone.GetComponent<Text>().text = other.GetComponent<Player_datacollect>().Name;
            clone.GetComponent<Text_playername>().follower = other.gameObject.transform;
            clone.GetComponent<Text_playername>().ViewID = other.GetComponent<PhotonView>().viewID;
            clone.transform.localScale = new Vector3(1, 1, 1);
        }

        else if (other.tag == "Item")
        {
            other.GetComponent<Item_floating>().LookslikeAwake();
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" && !other.GetComponent<PhotonView>().isMine)
        {
            // Searches every object tagged CanvasName and destroys the labels whose ViewID matches
            // the player who left.
            GameObject[] Clonelist = GameObject.FindGameObjectsWithTag("CanvasName");
            foreach (GameObject clonename in Clonelist)
            {
                if (clonename.GetComponent<Text_playername>().ViewID == other.GetComponent<PhotonView>().viewID)
                {
                    Destroy(clonename);
                }
            }
        }
        else if (other.tag == "Item")
        {
            other.GetComponent<Item_floating>().Stoplooking();
        }
    }
}
